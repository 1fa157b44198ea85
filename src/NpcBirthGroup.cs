/*
 * A CsvRow row for NPC spawning; NpcId and ReverseNpcId are strings rather than ints and stay
 * unparsed here, while Distance is an int array.
 */
using UnityEngine;

public class NpcBirthGroup : CsvRow {
    public string Beizhu { get; private set; }
    public int FirstTrack { get; private set; }
    public int[] Distance { get; private set; }
    public int MaxCount { get; private set; }
    public string NpcId { get; private set; }
    public int ReverseBirthProb { get; private set; }
    public int ReverseBirthCount { get; private set; }
    public string ReverseNpcId { get; private set; }
}
