/*
 * Slides a set of transforms away from their recorded start positions and back, each along its own
 * direction, using an eased progress value from 0 to 1. Begin supplies the SlipData entries and
 * SlipIn or PingPong picks a state. Each frame, Update moves elapsed time forward or backward and
 * applies the eased value to every entry. PingPong calls reflesh at full progress, and end runs
 * when an outward slide returns to zero.
 */
using System;

using Holoville.HOTween;

using UnityEngine;

[Serializable]
public class SlipData
{
	public Transform ui;
    public string uiName;
	public ArrowDirection direction;
    private Vector3 start;
	public float px = 100f;

    public void Init()
    {
        if (ui == null)
        {
            if (string.IsNullOrEmpty(uiName))
            {
                ToolLog.Log(LogUser.MIVIVEX, "滑动切换动画没有指定对象");
            }
            else
            {
                ui = UIManager.GetUIObject(uiName, true).transform;
            }
        }
        // Records the rest position that Update offsets from and Reset restores, so Init must run
        // before either of them.
        start = ui.localPosition;
    }

	/// <summary>
	/// Offsets the transform by progress times px along the chosen direction; for example, progress
	/// 0.5 with px 100 and Left gives start minus (50,0,0).
	/// </summary>
	public void Update(ref float progress)
	{
		switch (direction)
		{
		case ArrowDirection.Left:
            ui.localPosition = start - Vector3.right * progress * px;
			break;
		case ArrowDirection.Right:
            ui.localPosition = start + Vector3.right * progress * px;
			break;
		case ArrowDirection.Top:
            ui.localPosition = start + Vector3.up * progress * px;
			break;
		case ArrowDirection.Bottom:
            ui.localPosition = start - Vector3.up * progress * px;
			break;
		}
	}

	public void Reset()
	{
		ui.localPosition = start;
	}
}

// 滑动效果/
// 挂在摄像机上
// 效果：左右上下滑动某些东西，比如镜头左右滑动,某些UI滑动出场或进场
public class SlipEffect : MonoBehaviour
{
	private enum SlipState
	{
		None = 0,
		In,
		Out,
	}

	public static SlipEffect instance;

	private TweenVar anim;

	private SlipData[] datas;

	private SlipType type;
	private float past;
	private float t;
	private SlipState state = SlipState.None;

	public Action reflesh;

	void Awake()
	{
		instance = this;
		anim = new TweenVar(0f, 1f, 0f);
		anim.easeType = EaseType.EaseOutQuad;
		duration = 0.18f;
	}

	/// <summary>
	/// 时长
	/// </summary>
	public float duration { set {
			// Durations of zero or less are replaced by 0.1 seconds.
			if (value <= 0f)
			{
				value = 0.1f;
			}

			anim.duration = value;
		} }

	/// <summary>
	/// 缓动类型
	/// </summary>
	public EaseType ease { set { anim.easeType = value; } }

	/// <summary>
	/// 根据滑动屏幕的比例滑动
	/// </summary>
	public void Begin(SlipData[] datas)
	{
		this.datas = datas;
        
		// Clears any reflesh callback left over from an earlier Begin call.
		this.reflesh = null;
	}
    /// <summary>
    /// 根据滑动屏幕的比例滑动
    /// </summary>
    public void Begin(SlipData[] datas, Action reflesh)
    {
        this.datas = datas;

        this.reflesh = reflesh;
    }
	/// <summary>
	/// 滑动类型
	/// </summary>
	public void SlipIn(bool value)
	{
		// True always starts sliding in; false starts sliding out only while type is still None.
		if (value)
		{
			type = SlipType.In;
			state = SlipState.In;
		}
		else if (type == SlipType.None)
		{
			type = SlipType.Out;
			state = SlipState.Out;
		}
	}

	public void PingPong()
	{
		state = SlipState.In;
		type = SlipType.PingPong;
	}

	void Update()
	{
		switch (state)
		{
		case SlipState.In:
			Animing(1);

			if (t >= 1f)
			{
				// Only types None and PingPong leave the In state here; with type In, the In step
				// keeps running every frame.
				if (type == SlipType.None)
				{
					state = SlipState.None;
				}
				else
					if (type == SlipType.PingPong)
					{
						state = SlipState.Out;
						if (reflesh != null)
						{
							reflesh();
						}
					}
			}
			break;
		case SlipState.Out:
			Animing(-1);

			if (t <= 0f)
			{
				if (type == SlipType.Out || type == SlipType.PingPong)
				{
					state = SlipState.None;
				}
                // end is invoked after the state has been cleared, so a handler can start a new
                // slide.
                if (end != null)
                {
                    end();
                }
			}
			break;
		}
	}
    
   

	public void Stop()
	{
		past = 0;
        t = 0;
		state = SlipState.None;
		reflesh = null;

		// Requires Begin to have supplied datas; every entry snaps back to its recorded start.
		for (int i = 0; i < datas.Length; i++)
		{
			datas[i].Reset();
		}
	}

	private void Animing(int dir)
	{
		// Sliding out subtracts time from past, so the same eased curve is replayed in reverse.
		past = past + dir * RealTime.deltaTime;
		t = anim.Update(past);
		for (int i = 0; i < datas.Length; i++)
        {
			datas[i].Update(ref t);
		}
	}
    public System.Action end;
}

public class SlipEffectEnd : MonoBehaviour
{
    public ParticleSystem slideLight;

    void Start()
    {
        // SlipEffect.Awake must already have set instance; the particle system plays together with
        // its children.
        SlipEffect.instance.end += BeginSlideEffect;
    }

    void BeginSlideEffect()
    {
        slideLight.Play(true);
    }
}
