/*
 * Shows a star rating on all child UISprites. Setting starLevel clamps the value to 0 through the
 * sprite count, and the subclass then restyles each sprite as earned or not.
 */
using UnityEngine;

public abstract class CupStatusBase : MonoBehaviour {

	//3星评定状态
	private UISprite[] stars;
	
	private int level;

	public Vector3 pxPos {
		set { transform.localPosition = value; }
	}

	/// <summary>
	/// 1~3星的星级评价
	/// </summary>
	public int starLevel{
		set {
			// Runs Awake itself when set before Unity has, so stars is filled.
			if(stars == null)
				Awake();
			level = Mathf.Clamp(value, 0, stars.Length);
			UpdateStatus();
		}
	}
	
	void Awake() {
		if(stars == null){
			Transform trans = this.transform;
			stars = trans.GetComponentsInChildren<UISprite>(true);
		}
	}

	protected abstract void Set(UISprite star, bool isVisible);

	/// <summary>
	/// 变换关卡评价状态
	/// </summary>
	private void UpdateStatus() {
		for (int i = 0; i < stars.Length; i++) {
			// With level 2 and three sprites, sprites 0 and 1 are earned and sprite 2 is not.
			bool isVisible = i < level;
			Set(stars[i], isVisible);
		}
	}
}
