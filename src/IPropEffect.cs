/*
 * A contract for effects that Excute against a prop GameObject.
 */
using UnityEngine;

public interface IPropEffect {
    void Excute(GameObject prop);
}
