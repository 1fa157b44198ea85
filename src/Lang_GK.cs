/*
 * A CsvRow row with a description and three message strings, Msg_SC, Msg_TC and Msg_Eg.
 */
using UnityEngine;

public class Lang_GK : CsvRow
{
	public string Des { get; private set; }
	public string Msg_SC { get; private set; }
	public string Msg_TC { get; private set; }
	public string Msg_Eg { get; private set; }
}
