using UnityEngine;

public class Lottery : CsvRow {
    public int Count { get; private set; }
    public string OnceCost { get; private set; }
    public string TenCost { get; private set; }
    public string Des { get; private set; }
    public string[] Rule { get; private set; }
    public string[] Group1 { get; private set; }
    public string[] Group2 { get; private set; }
    public string[] Group3 { get; private set; }
}
