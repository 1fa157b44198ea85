/*
 * A CsvRow row holding a ClassName string and a description string.
 */
using UnityEngine;

public class CsvAction : CsvRow {
    public string ClassName {get; private set;}
    public string Des {get; private set;}

}
