/*
 * Row of the StoryCg table. Rotation is a quoted "x,y,z" cell parsed to a Vector3, while CgObjId
 * and BirthPoint stay raw text.
 */
using System.Xml.Serialization;

// Table : StoryCg
public class StoryCg : CsvRow
{
	public StoryCg()
		: base()
	{
	}

	public string CgObjId { get; private set; }
	public int ModelId { get; private set; }
	public string HeadPath { get; private set; }
	public string BirthPoint { get; private set; }
	public int CgObjType { get; private set; }
	public UnityEngine.Vector3 Rotation { get; private set; }
	public string CgObjFx { get; private set; }

}
