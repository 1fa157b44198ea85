/*
 * A CsvRow row with two unparsed strings, FixProp and RanProp.
 */
using UnityEngine;

public class PackPropData : CsvRow {
    public string FixProp { get; private set; }
    public string RanProp { get; private set; }

}
