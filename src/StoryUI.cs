/*
 * Row of the StoryUI table. PWindow is an int array written as "a;b", and IsFirstLevel reads true
 * for T-prefixed text or 1.
 */
using System.Xml.Serialization;

// Table : StoryUI
public class StoryUI : CsvRow
{
	public StoryUI()
		: base()
	{
	}

	public string Des { get; private set; }
	public string UIPath { get; private set; }
	public int[] PWindow { get; private set; }
	public bool IsFirstLevel { get; private set; }
	public string UI { get; private set; }
	public string PreloadWidget { get; private set; }

}
