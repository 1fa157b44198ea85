/*
 * A CsvRow row with a type, Color as an int, Promote and Drop string arrays, an image id, a name
 * and a description.
 */
using UnityEngine;

public class PeiJian : CsvRow {
    public int Type {get; private set;}
    public int Color { get; private set; }
    public string[] Promote { get; private set; }
    public int ImgID { get; private set; }
    public string Name { get; private set; }
    public string Des { get; private set; }
    public string[] Drop { get; private set; }
}
