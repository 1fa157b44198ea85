using UnityEngine;

/// <summary>
/// 开关控制 声音震动的开关
/// </summary>
public class UISwitch : MonoBehaviour
{
	/// <summary>
	/// 开的状态
	/// </summary>
	public GameObject on;
	/// <summary>
	/// 关的状态
	/// </summary>
	public GameObject off;
	/// <summary>
	/// 选择状态 包含了开或者关的状态
	/// </summary>
	public SelectStatus sel;

	/// <summary>
	/// 开关传给了游戏主界面
	/// </summary>
	public event System.Action<bool> switched;
	/// <summary>
	/// 获取或这设置开关状态
	/// </summary>
	public bool state { get; private set; }

	/// <summary>
	/// 开局开关的开或关
	/// </summary>
	/// <param name="state">开关 bool类型</param>
	public void LoadStart(bool state)
	{
		this.state = state;
		UpdateState();

		// Load raises switched like a click does but skips the select effect and sound.
		if (switched != null) switched(state);
	}

	/// <summary>
	/// 控制开关状态的变换
	/// </summary>
	void UpdateState()
	{
		if (on != null)
		{
			on.SetActive(state);
		}
		if (off != null)
		{
			off.SetActive(!state);
		}
	}

	/// <summary>
	/// 点击按钮设置开或者关的方法
	/// </summary>
	public void OnClick()
	{
		// Flips first, so the select effect, sound, view and listeners all see the new state.
		state = !state;

		sel.OnSelect(state);
		AudioManager.Instance.PlayAudio(204);

		UpdateState();

		if (switched != null) switched(state);
	}
}
