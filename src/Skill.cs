/*
 * Row of the Skill table. CsvReader sets each property by reflection from the header column of the
 * same name, and bool columns read true for text starting with T or for 1.
 */
using System.Xml.Serialization;

// Table : Skill
public class Skill : CsvRow
{
	public Skill()
		: base()
	{
	}

	public string Des { get; private set; }
	public int WeaponId { get; private set; }
	public int AtkCount { get; private set; }
	public float AtkTime { get; private set; }
	public float AtkDis { get; private set; }
	public int ActProb { get; private set; }
	public float ActHP { get; private set; }
	public float StopTime { get; private set; }
	public int Replace { get; private set; }
	public bool Onlyself { get; private set; }
	public bool CanHorMove { get; private set; }

}
