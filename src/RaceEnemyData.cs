/*
 * A CsvRow row for a racer: car id, name, MS and ACC ints, and a score.
 */
using UnityEngine;

public class RaceEnemyData : CsvRow
{
    public int CarID { get; private set; }
    public string RacerName { get; private set; }
    public int MS { get; private set; }
    public int ACC { get; private set; }
    public int Score { get; private set; }
}
