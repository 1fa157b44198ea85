/*
 * A CsvRow row pairing an effect name with an asset path string.
 */
using UnityEngine;

public class Effect : CsvRow {
    public string Name { get; private set; }
    public string AssetPath { get; private set; }
}
