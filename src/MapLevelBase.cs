/*
 * Base for spawned map nodes. It keeps the level ID passed to Load and an optional cup display,
 * and forwards NGUI clicks to clicked with itself.
 */
using System;
using UnityEngine;

/// <summary>
/// 动态生成的关卡节点
/// </summary>
public class MapLevelBase : MonoBehaviour {

	#region 单选状态
	private const string Pressed = "xuanzhong";
	
	private const string UnPress = "boosquan";

	public UISprite back;

	#endregion

	public CupStatus status;

	public int id { get; private set; }

	/// <summary>
	/// 进行选择的时候产生回调事件
	/// </summary>
	public Action<MapLevelBase> clicked;

	public void Load(int id) {
		this.id = id;
	}

	public void Selected(bool value) {
	}

	/// <summary>
	/// Does nothing when no callback is set.
	/// </summary>
	public void OnClick() {
		if (clicked != null) {
			clicked(this);
		}
	}
}
