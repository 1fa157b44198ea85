/*
 * A CsvRow row for a prop: type, model id, two boolean flags for offset and attraction, a sound
 * id, a raw Value string, a handle type and a description.
 */
using UnityEngine;

public class CSVProp : CsvRow {
    public int Type { get; private set; }
    public int ModelId { get; private set; }
    public bool CanOffset { get; private set; }
    public bool CanAttract { get; private set; }
    public int SoundId { get; private set; }
    public string Value { get; private set; }
    public int HandleType { get; private set; }
    public string Des { get; private set; }
}
