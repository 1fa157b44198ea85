/*
 * A CsvRow row holding an audio name, an asset path, a float volume and an integer play mode.
 */
using UnityEngine;

public class Audio : CsvRow {
    public string Name { get; private set; }
    public string AssetPath { get; private set; }
    public float Volume { get; private set; }
    public int PlayMode { get; private set; }
}
