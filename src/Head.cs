/*
 * A CsvRow row with a path, a name and a description string.
 */
using UnityEngine;

public class Head : CsvRow {
    public string Path { get; private set; }
    public string Name { get; private set; } 
    public string Description { get; private set; }
}
