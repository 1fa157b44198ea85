/*
 * A CsvRow row of four strings, description, name, type and value, all kept unparsed.
 */
using UnityEngine;

public class MainCF : CsvRow {
    public string Des { get; private set; }
    public string Name { get; private set; }
    public string Type { get; private set; }
    public string Value { get; private set; }
}
