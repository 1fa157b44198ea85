/*
 * Row of the UnlimitEnemyData table. Apart from the text column RacerName, every column is an int
 * that reads 0 when blank.
 */
using System.Xml.Serialization;

// Table : UnlimitEnemyData
public class UnlimitEnemyData : CsvRow
{
	public UnlimitEnemyData()
		: base()
	{
	}

	public int CarID { get; private set; }
	public string RacerName { get; private set; }
	public int MS { get; private set; }
	public int ACC { get; private set; }
	public int Score { get; private set; }

}
