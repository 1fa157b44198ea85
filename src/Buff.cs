using UnityEngine;

/// <summary>
/// A CsvRow row with a buff type, arrays of action ids, float values and special ints, a float
/// duration, two id lists named for mutex and replacement, an add type and count, effect and sound
/// ids and a name.
/// </summary>
public class Buff : CsvRow {
    public int BuffType { get; private set; }
    public int[] ActionIds { get; private set; }
    public float[] Values { get; private set; }
    public int[] Special { get; private set; }
    public float BuffTime { get; private set; }
    public int[] MutexList { get; private set; }
    public int[] ReplacedList { get; private set; }
    public int AddType { get; private set; }
    public int AddCount { get; private set; }
    public int FxId { get; private set; }
    public int Sound { get; private set; }
    public string BuffName { get; private set; }
}
