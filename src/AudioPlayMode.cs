/// <summary>
/// Four audio play modes numbered 1 to 4, so zero is unnamed.
/// </summary>
public enum AudioPlayMode
{   MusicLoop       = 1,
    AudioOnce       = 2,
    AudioLoop       = 3,
    AudioSp         = 4
}
