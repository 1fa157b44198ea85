/*
 * A CsvRow row with a description, a road name, a group id and a road type.
 */
using UnityEngine;

public class Road : CsvRow {
    public string Des { get; private set; }
    public string RoadName { get; private set; }
    public int GroupId { get; private set; }
    public int RoadType { get; private set; }
}
