/*
 * Row of the UnlockGirl table. Talk is split on ';' into separate strings, and StartTime is a
 * float.
 */
using System.Xml.Serialization;

// Table : UnlockGirl
public class UnlockGirl : CsvRow
{
	public UnlockGirl()
		: base()
	{
	}

	public string Name { get; private set; }
	public string Head { get; private set; }
	public string[] Talk { get; private set; }
	public float StartTime { get; private set; }

}
