/*
 * Row of the TrialCar table, bound from the header by property name. Every field is either an int,
 * which reads 0 when blank, or raw text.
 */
using System.Xml.Serialization;

// Table : TrialCar
public class TrialCar : CsvRow
{
	public TrialCar()
		: base()
	{
	}

	public int PropCarID { get; private set; }
	public string TrialTitle { get; private set; }
	public string TrialIntro { get; private set; }
	public int BuffPropID { get; private set; }
	public int BuffPropCount { get; private set; }
	public int TriggerTimes { get; private set; }
	public int StoreID { get; private set; }
	public string SaleTitle { get; private set; }
	public string SaleIntro { get; private set; }
	public int UseLevel { get; private set; }

}
