/*
 * A CsvRow row with an integer count and four strings for interval, range, axis and remark, all
 * left unparsed here.
 */
using UnityEngine;

public class LaserUV :CsvRow 
{
    public int Count { get; private set; }
    public string Interval { get; private set; }
    public string Range { get;private set;}
    public string Axis { get; private set; }
    public string Remark { get; private set; }
}
