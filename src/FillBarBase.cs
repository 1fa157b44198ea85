/*
 * Fills the sprite to cur divided by full, so 250 of 1000 gives 0.25.
 */
using UnityEngine;

public class FillBarBase : MonoBehaviour {

	public UISprite imgProgress;
	public int full = 1000;

	void Awake(){
	}

	public void Update (int cur) {
		float value = (float) cur / full;
		imgProgress.fillAmount = value;
	}
}
