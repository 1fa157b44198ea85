/*
 * Moves its RectTransform sideways by each drag's x delta and clamps it to boundry. Example: x 90,
 * delta 20 and bounds -100 to 100 give 100.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 二维地图横向拖动
/// </summary>
public class Map2DScroll : MonoBehaviour, IDragHandler
{
    private RectTransform trans;
    private Vector3 pos;
    //x为左边界，y为右边界
    public Vector2 boundry;

    void Awake()
    {
        trans = GetComponent<RectTransform>();
    }

    public void OnDrag(PointerEventData eventData)
    {
        pos = trans.localPosition;
        pos.x += eventData.delta.x;
        pos.x = Mathf.Clamp(pos.x, boundry.x, boundry.y);
        trans.localPosition = pos;
    }
}
