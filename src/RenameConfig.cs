/*
 * A CsvRow row that adds only a Content string to whatever CsvRow supplies.
 */
using UnityEngine;

public class RenameConfig : CsvRow
{
	public string Content { get; private set; }
}
