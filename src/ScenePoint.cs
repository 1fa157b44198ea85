using UnityEngine;

/// <summary>
/// Marker for a road position: distance along the road and the index of its section.
/// </summary>
public class ScenePoint : MonoBehaviour
{
    /// <summary>
    /// 道路里程
    /// </summary>
    public float RoadLen = 0;

    /// <summary>
    /// Section的索引
    /// </summary>
    public int sectionIndex;

    private void Start()
    {
    }

    private void Update()
    {
    }
}
