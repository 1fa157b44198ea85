/*
 * Row of the Statistics table, holding the two text columns EventKey and Des.
 */
using System.Xml.Serialization;

// Table : Statistics
public class Statistics : CsvRow
{
	public Statistics()
		: base()
	{
	}

	public string EventKey { get; private set; }
	public string Des { get; private set; }

}
