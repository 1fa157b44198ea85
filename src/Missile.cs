/*
 * A CsvRow row with a model id, an image id, a description, a cost type and a cost.
 */
using UnityEngine;

public class Missile : CsvRow {
    public int modelID { get; private set; }
    public int ImgID { get; private set; }
    public string Description { get; private set; }
    public int CostType { get; private set; }
    public int Cost { get; private set; }
}
