/*
 * A CsvRow row with intro and detail text, an integer Rule, an IsPercent flag and Beizhu.
 */
using UnityEngine;

public class PeiJianProperty : CsvRow {
    public string Intro { get; private set; }
    public string Detail { get; private set; }
    public int Rule { get; private set; }
    public bool IsPercent { get; private set; }
    public string Beizhu { get; private set; }
}
