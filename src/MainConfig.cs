/*
 * A CsvRow row holding ConfitName, a value type string, StrValue and a description; the value
 * stays a string here.
 */
using UnityEngine;

public class MainConfig : CsvRow {
    public string ConfitName { get; private set; }
    public string ValueType { get; private set; }
    public string StrValue { get; private set; }
    public string Des { get; private set; }
}
