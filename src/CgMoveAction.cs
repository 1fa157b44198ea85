/*
 * A CsvRow row naming an object id string, a move path string and a float speed.
 */
using UnityEngine;

public class CgMoveAction : CsvRow
{
    public string cgObjId { get; private set; }
    public string movePath { get; private set; }
    public float speed { get; private set; }
}
