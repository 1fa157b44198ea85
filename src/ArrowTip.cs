/*
 * Fills in and places the text box that goes with a hint arrow, and shows or hides its background
 * and label together.
 */
using UnityEngine;

// 箭头提示的文字框
public class ArrowTip : MonoBehaviour
{
	public UISprite imgBack;	// 文字框背景
    public UILabel lbMsg;    // 文字对象

	public void Set(Vector3 center, ActUI data)
	{
	    bool msgNotEmpty = !string.IsNullOrEmpty(data.msg);
        
        lbMsg.text = data.msg;
		// A null or empty msg hides both the background and the label, though the text is still
		// assigned.
		isVisible = msgNotEmpty;

		center.x += data.msgOffset.x;
        center.y += data.msgOffset.y;
		lbMsg.cachedTransform.localPosition = center;
	}

	/// <summary>
	/// 文字框是否可见
	/// </summary>
	public bool isVisible { set {
            imgBack.cachedGameObject.SetActive(value);

            lbMsg.cachedGameObject.SetActive(value);
		} }
}
