/*
 * A CsvRow row with an event type, a Distance int array, a Params string and two more text
 * columns.
 */
using UnityEngine;

public class RaceAi : CsvRow {
    public int EventType { get; private set; }
    public int[] Distance { get; private set; }
    public string Params { get; private set; }
    public string OrtherDes1 { get; private set; }
    public string OrtherDes2 { get; private set; }
}
