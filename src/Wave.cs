/*
 * Row of the Wave table. FirstDis and MDis are ';'-separated float lists, so "10;20.5" gives [10,
 * 20.5]. The MId_1 to MId_5 columns stay raw text, each bound to the header of the same name.
 */
using System.Xml.Serialization;

// Table : Wave
public class Wave : CsvRow
{
	public Wave()
		: base()
	{
	}

	public int LaneRandom { get; private set; }
	public float[] FirstDis { get; private set; }
	public float StopLen { get; private set; }
	public float[] MDis { get; private set; }
	public float MoveIn { get; private set; }
	public float MoveOut { get; private set; }
	public float StopTime { get; private set; }
	public string MId_1 { get; private set; }
	public string MId_2 { get; private set; }
	public string MId_3 { get; private set; }
	public string MId_4 { get; private set; }
	public string MId_5 { get; private set; }
	public float WaveTimeDis { get; private set; }
	public string BeiZhu { get; private set; }

}
