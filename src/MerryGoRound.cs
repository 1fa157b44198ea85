/*
 * Steps a highlight sprite around a ring of positions, one position per interval, speeding up
 * while running and easing toward a slower pace once told to stop; it fires finished when it lands
 * on the destination index. The owner must call Update every frame.
 */
using System;
using UnityEngine;

/// <summary>
/// 旋转高亮
/// </summary>
public class MerryGoRound
{
	private int curLap;

	private Vector3[] poses;
	private int index;
	private int des;
	private UISprite highLight;
	private float elpased;
    public Vector2 intervalChange = new Vector2(0.3f, 0.1f);
    private bool isStopped;
    public int stopLaps = 1;
	private bool enabled;
	private int stopMoves;
    private float interval = 1f;
	public event Action finished;
	public MerryGoRound(UISprite highLight)
	{
		this.highLight = highLight;
		enabled = false;
	}

	public void Play(int des, params Vector3[] poses)
	{
		this.poses = poses;
        UpdatePos();
		this.des = des;
		enabled = true;
        isStopped = false;
		elpased = 0f;
		highLight.cachedGameObject.SetActive(true);
	}

    public void Update()
    {
		if (enabled)
		{
			elpased += Time.deltaTime;
			if (elpased > interval)
			{
				elpased -= interval;
				index++;
				index %= poses.Length;
				UpdatePos();
				if (isStopped)
				{
					stopMoves--;
					if (stopMoves <= 0)
					{
						Stoped();
					}
				}
			}
			if (isStopped)
			{
				interval = Mathf.Lerp(interval, intervalChange.x, Time.deltaTime);
			}
			else
			{
				interval = Mathf.Lerp(interval, intervalChange.y, Time.deltaTime);
			}
		}
    }

	private void Stoped()
	{
		enabled = false;
		if (finished != null)
		{
			finished();
		}
	}

	public void OnStop()
	{
		if (!isStopped)
		{
			isStopped = true;
			int count = poses.Length;
			// Moves left = forward distance to des plus stopLaps full laps; e.g. 12 positions,
			// index 5, des 2, one lap: -3 becomes 9, plus 12 gives 21, and (5 + 21) % 12 = 2.
			stopMoves = des - index;
			if (stopMoves < 0)
			{
				stopMoves += count;
			}
			stopMoves += stopLaps * count;
		}
	}

    private void UpdatePos()
    {
        highLight.cachedTransform.localPosition = poses[index];
    }
}
