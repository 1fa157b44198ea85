/*
 * A CsvRow row for a prop with type, image, name, unit and max, a float CD, cost type and cost, a
 * RaceLimit id array, a description, a raw Value string and a handle type.
 */
using UnityEngine;

public class Prop : CsvRow {
    public int Type { get; private set; }
    public int ImgID { get; private set; }
    public string Name { get; private set; }
    public int Unit { get; private set; }
    public int Max { get; private set; }
    public float CD { get; private set; }
    public int CostType { get; private set; }
    public int Cost { get; private set; }
    public int[] RaceLimit { get; private set; }
    public string Description { get; private set; }
    public string Value { get; private set; }
    public int HandleType { get; private set; }
}
