/*
 * A CsvRow row for a car: model and transform ids, names and text, a level, a block of
 * string-array stats, purchase fields such as cost type, cost, discount, store id and bill id,
 * image ids, and fields for evolution, fragments and enhancement.
 */
using UnityEngine;

public class Car : CsvRow {
    public int ModelID { get; private set; }
    public int TransformID { get; private set; }
    public string CheDeng { get; private set; }
    public string Name { get; private set; }
    public string Description { get; private set; }
    public int Level { get; private set; }
    /// <summary>
    /// ATK through LRDriftSpeed are string arrays rather than numbers, so code that reads them must
    /// parse each element itself; this class does no parsing or checking of their contents or
    /// lengths.
    /// </summary>
    public string[] ATK { get; private set; }
    public string[] DEF { get; private set; }
    public string[] MS { get; private set; }
    public string[] Acc { get; private set; }
    public string[] HP { get; private set; }
    public string[] DanQiLimit { get; private set; }
    public string[] DanQiFillPercent { get; private set; }
    public string[] OilAmount { get; private set; }
    public string[] OilSavePercent { get; private set; }
    public string[] OT { get; private set; }
    public string[] LRSpeed { get; private set; }
    public string[] LRDriftSpeed { get; private set; }
    public int CostType { get; private set; }
    public int Cost { get; private set; }
    public int Discount { get; private set; }
    public int InStoreID { get; private set; }
    public bool IsShow { get; private set; }
    public int FragImgID { get; private set; }
    public int ImgID { get; private set; }
    public int NextEvolutionID { get; private set; }
    public int HeChengFrags { get; private set; }
    public bool OnlyHeCheng { get; private set; }
    public int BillID { get; private set; }
    /// <summary>
    /// Unlock, PeiJianGroups and EnhanceCost are also string arrays that this class stores
    /// unparsed.
    /// </summary>
    public string[] Unlock { get; private set; }
    public string Extra { get; private set; }
    public string[] PeiJianGroups { get; private set; }
    public string[] EnhanceCost { get; private set; }
    public int MaxLevel { get; private set; }
    public int TrialImgID { get; private set; }
}
