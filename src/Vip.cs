/*
 * Row of the Vip table, whose float columns use invariant-culture parsing.
 */
using System.Xml.Serialization;

// Table : Vip
public class Vip : CsvRow
{
	public Vip()
		: base()
	{
	}

	public int VipLevel { get; private set; }
	public float VipCost { get; private set; }
	public float VipBonusTimes { get; private set; }

}
