/*
 * A CsvRow row for a gift pop-up; GfitPopObjectIds alone has a public setter, so other code may
 * replace that id array after the row exists.
 */
using UnityEngine;

public class GiftPopData : CsvRow
{
    public int GiftBagID { get; private set; }
    public string Des { get; private set; }
    public int PopType { get; private set; }
    public string GfitPopUIName { get; private set; }
    public int[] GfitPopObjectIds { get; set; }
    public int GiftPopCondition { get; private set; }
    public int PopRule { get; private set; }
}
