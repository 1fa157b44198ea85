/*
 * A CsvRow row that locates an image by Altas and Name, with a description and a float bag scale.
 */
using UnityEngine;

public class Img : CsvRow {
    public string Altas { get; private set; }
    public string Name { get; private set; }
    public string Description { get; private set; }
    public float BagScale { get; private set; }
}
