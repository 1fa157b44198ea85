/*
 * Marks earned stars by tinting them white and unearned ones black.
 */
using UnityEngine;

/// <summary>
/// 物体型奖杯状态
/// </summary>
public class CupStatus : CupStatusBase {

	protected override void Set(UISprite star, bool isVisible) {
		star.color = isVisible ? Color.white : Color.black;
	}
}
