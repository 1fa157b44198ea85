/*
 * A contract for objects that act on the BirthSpec passed to Birth.
 */
using UnityEngine;

public interface IBirthProb {
    void Birth(BirthSpec birthSpec);								//出生
}
