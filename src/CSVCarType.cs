/*
 * A CsvRow row that adds only a Name string to whatever CsvRow supplies.
 */
using UnityEngine;

public class CSVCarType : CsvRow {
    public string Name { get; private set; }
}
