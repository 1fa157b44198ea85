/*
 * A CsvRow row with three text columns: a description, a revive message and a failure message.
 */
using UnityEngine;

public class GKMsg : CsvRow {
    public string Des { get; private set; }
    public string ReviveMsg { get; private set; }
    public string FalseMsg { get; private set; }
}
