/*
 * A CsvRow row with move-path, look-at and follow strings and a float speed.
 */
using UnityEngine;

public class CgCameraAction : CsvRow
{
    public string movePath { get; private set; }
    public string lookAt { get; private set; }
    public string follow { get; private set; }
    public float speed { get; private set; }
}
