/*
 * An internal contract with paired OnSelect and OnUnSelect callbacks.
 */
using UnityEngine;

interface ISelect {
    void OnSelect();

    void OnUnSelect();
}
