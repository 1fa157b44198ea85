/*
 * Row of the Story table. Its array columns are split on ';', so StoryObjId "1;2" gives [1,2],
 * while Conditions keeps each piece as raw text.
 */
using System.Xml.Serialization;

// Table : Story
public class Story : CsvRow
{
	public Story()
		: base()
	{
	}

	public string Des { get; private set; }
	public int FinishCount { get; private set; }
	public int Archive { get; private set; }
	public int OverTake { get; private set; }
	public int StoryType { get; private set; }
	public int[] StoryObjId { get; private set; }
	public string[] Conditions { get; private set; }
	public int EnterGKId { get; private set; }
	public int[] ActList { get; private set; }

}
