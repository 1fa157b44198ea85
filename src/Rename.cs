/*
 * A CsvRow row with an integer VipLevel and two floats, VipCost and VipBonusTimes.
 */
using UnityEngine;

public class Rename : CsvRow {
    public int VipLevel { get; private set; }
    public float VipCost { get; private set; }
    public float VipBonusTimes { get; private set; }
}
