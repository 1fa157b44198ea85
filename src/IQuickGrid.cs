/*
 * A grid contract with a ReadySelState property and a SetState method.
 */
using UnityEngine;

interface IQuickGrid
{
    ReadySelState state { get; set; }

    void SetState(ReadySelState state);
}
