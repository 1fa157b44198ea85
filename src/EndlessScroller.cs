using UnityEngine;

/// <summary>
/// The table of an endless list: the list's manager writes the row height and the whole height
/// here for the rows to read.
/// </summary>
public class EndlessScroller : MonoBehaviour
{
    public float cellHeight;
    public float totalHeight;
}
