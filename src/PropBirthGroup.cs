/*
 * A CsvRow row for prop spawning; PropId, PropRowCount, PropNumProb, PropFix and PropSpecial stay
 * strings, while PropDis, PropProb and PropCount are ints.
 */
using UnityEngine;

public class PropBirthGroup : CsvRow {
    public string PropId { get; private set; }
    public string BeiZhu { get; private set; }
    public int PropDis { get; private set; }
    public int PropProb { get; private set; }
    public string PropRowCount { get; private set; }
    public int PropCount { get; private set; }
    public string PropNumProb { get; private set; }
    public string PropFix { get; private set; }
    public string PropSpecial { get; private set; }
}
