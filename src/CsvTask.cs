/*
 * A CsvRow row for a task: type and support ints, a condition string, four int arrays for A and M
 * targets and rewards, and a description.
 */
using UnityEngine;

public class CsvTask : CsvRow {
    public int Type { get; private set; }
    public int Support { get; private set; }
    public string Condition { get; private set; }
    public int[] TargetA { get; private set; }
    public int[] TargetM { get; private set; }
    public int[] RewardA { get; private set; }
    public int[] RewardM { get; private set; }
    public string Description { get; private set; }
}
