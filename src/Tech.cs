/*
 * Row of the Tech table with the text column Name and the int column ImgID.
 */
using System.Xml.Serialization;

// Table : Tech
public class Tech : CsvRow
{
	public Tech()
		: base()
	{
	}

	public string Name { get; private set; }
	public int ImgID { get; private set; }

}
