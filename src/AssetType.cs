/// <summary>
/// Asset kinds UNITY3D, TEXTURE, AUDIO, TEXT and MAT, numbered from zero.
/// </summary>
public enum AssetType
{
    UNITY3D,
    TEXTURE,
    AUDIO,
    TEXT,
    MAT
} 
