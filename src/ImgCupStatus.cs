/*
 * Marks each star by swapping its sprite to one of two inspector-set names.
 */
using UnityEngine;

/// <summary>
/// 图片型奖杯状态
/// </summary>
public class ImgCupStatus : CupStatusBase {

	public string frameVisible;
	public string frameInvisible;

	protected override void Set(UISprite star, bool isVisible) {
		star.spriteName = isVisible ? frameVisible : frameInvisible;
	}
}
