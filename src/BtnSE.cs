/*
 * A CsvRow row pairing a UI name and a path string with an integer SEID and two more text columns.
 */
using UnityEngine;

public class BtnSE : CsvRow {
    public string UI { get; private set; }
    public string Path { get; private set; }
    public int SEID { get; private set; }
    public string TongJiKey { get; private set; }
    public string MiaoShu { get; private set; }
}
