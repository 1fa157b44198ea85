/*
 * Row of the WaveGroup table. The speed and Arg columns are invariant-culture floats, and
 * MonsterBirthData and BossBirthData stay raw text. The header must spell Beizhu in exactly this
 * case, because name matching is case-sensitive.
 */
using System.Xml.Serialization;

// Table : WaveGroup
public class WaveGroup : CsvRow
{
	public WaveGroup()
		: base()
	{
	}

	public float MinSpeed { get; private set; }
	public float MaxSpeed { get; private set; }
	public float HpArg { get; private set; }
	public float AttackArg { get; private set; }
	public float DefendArg { get; private set; }
	public string MonsterBirthData { get; private set; }
	public int RepeatCount { get; private set; }
	public int MinWave { get; private set; }
	public int MinMCount { get; private set; }
	public string BossBirthData { get; private set; }
	public float WaveTimeDis { get; private set; }
	public string Beizhu { get; private set; }

}
