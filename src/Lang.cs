/*
 * A CsvRow row holding three string columns, CH, EN and HK.
 */
using UnityEngine;

public class Lang : CsvRow 
{
    public string CH { get; private set; }
	public string EN { get; private set; }
	public string HK { get; private set; }
}
