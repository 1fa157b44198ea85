/*
 * A CsvRow row of settings: gas station, a float gas reduction speed, reward coins and two NPC
 * integers named Normal and Reverse.
 */
using UnityEngine;

public class Endless : CsvRow {
    public int GasStation { get; private set; }
    public float ReduceGasSpeed { get; private set; }
    public int RewardCoin { get; private set; }
    public int NormalNpc { get; private set; }
    public int ReverseNpc { get; private set; }
}
