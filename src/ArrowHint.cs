/*
 * Positions and rotates a hint arrow sprite from an ActUI entry, and shows or hides the arrow by
 * toggling the sprite's GameObject.
 */
using UnityEngine;

// 箭头提示
public class ArrowHint : MonoBehaviour
{
	public UISprite arrow;		// 箭头

	private Transform arrowTrans;	// 箭头的变换
    
	void Awake()
	{
        arrowTrans = arrow.cachedTransform;        
	}

	public void Set(Vector3 center, ActUI data)
	{
        // Rotation is applied about -Z, so data.rotation 90 gives local euler angles (0,0,-90).
        arrowTrans.localEulerAngles = (float)data.rotation * -Vector3.forward;

        center.x += data.offset.x;
        center.y += data.offset.y;
		arrowTrans.localPosition = center;
	}

	/// <summary>
	/// 是否可见
	/// </summary>
	public bool isVisible { set { arrow.cachedGameObject.SetActive(value); } }
}
