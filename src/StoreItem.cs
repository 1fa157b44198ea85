/*
 * Row of the StoreItem table. Cost is parsed with the invariant culture, so it needs a '.' decimal
 * point, and IsNonCosum and IsShowInStore take T-prefixed text or 1 as true.
 */
using System.Xml.Serialization;

// Table : StoreItem
public class StoreItem : CsvRow
{
	public StoreItem()
		: base()
	{
	}

	public int CosumType { get; private set; }
	public int ContentID { get; private set; }
	public int Count { get; private set; }
	public int CostType { get; private set; }
	public float Cost { get; private set; }
	public int MarkImgID { get; private set; }
	public string Name { get; private set; }
	public int BillID { get; private set; }
	public string Description { get; private set; }
	public int ImgID { get; private set; }
	public bool IsNonCosum { get; private set; }
	public bool IsShowInStore { get; private set; }

}
