/*
 * Shows the reward text for one cup tier while the widget is pressed or hovered, reading the
 * current race level's reward map, and clears the tooltip on release.
 */
using System;
using UnityEngine;

public class CupHint : MonoBehaviour {

	public GKRewardLevel cup;

	void Awake() {
		// Adds a collider when missing so NGUI press events reach this object.
		if(collider == null) {
			NGUITools.AddWidgetCollider(gameObject);
		}
	}

	public void OnPress(bool state) {
		OnTooltip(state);
	}

	public void OnTooltip(bool show) {
		if (show) {
			GKObject gk = RaceLevel.Need.gk;
			var dic = gk.GetRewardLevel();
			string text = string.Empty;
			dic.TryGetValue(cup, out text);
			if(!String.IsNullOrEmpty(text))
				UITooltip.ShowText(text);
		}
		else
			UITooltip.ShowText(string.Empty);
	}
}
