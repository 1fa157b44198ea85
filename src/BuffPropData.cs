/*
 * A CsvRow row linking a BuffId to an effect name string.
 */
using UnityEngine;

public class BuffPropData : CsvRow {
    public int BuffId { get; private set; }
    public string EffectName { get; private set; }
}
