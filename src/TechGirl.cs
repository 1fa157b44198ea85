/*
 * Row of the TechGirl table. Unlock, EnhanceCost and CD are string arrays split only on ';', so
 * each element keeps any inner ':' text intact; inner commas need quoting. DisableGKs is an int
 * array in the same "a;b" form, with blank pieces read as 0.
 */
using System.Xml.Serialization;

// Table : TechGirl
public class TechGirl : CsvRow
{
	public TechGirl()
		: base()
	{
	}

	public string Name { get; private set; }
	public int BustID { get; private set; }
	public int NameImgID { get; private set; }
	public int HeadID { get; private set; }
	public int MainHead { get; private set; }
	public string TechName { get; private set; }
	public int TechIconID { get; private set; }
	public int BuffID { get; private set; }
	public int SE { get; private set; }
	public int CostType { get; private set; }
	public int RecruitCost { get; private set; }
	public bool IsShow { get; private set; }
	public int InStoreID { get; private set; }
	public int BillID { get; private set; }
	public string[] Unlock { get; private set; }
	public string Say { get; private set; }
	public string[] EnhanceCost { get; private set; }
	public string[] CD { get; private set; }
	public int MaxLv { get; private set; }
	public string TechIntro { get; private set; }
	public int[] DisableGKs { get; private set; }

}
