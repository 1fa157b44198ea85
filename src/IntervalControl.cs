using UnityEngine;
using System.Collections;

/// <summary>
/// Runs an action at most once per cooldown. Play fires only when enabled and then disables itself,
/// and calls made during the cooldown are dropped. A coroutine Task counts the cooldown down each
/// frame until it re-enables; Stop ends that coroutine.
/// </summary>
public class IntervalControl {

	private System.Action act;
	private bool isEnable;
	private float cd;
	private float time;
	private Task task;

	public IntervalControl(System.Action act, float duration)
	{
		this.act = act;
		isEnable = true;
		cd = duration;
		task = new Task(Update(), true);
	}

	public void Play()
	{
		if (isEnable)
		{
			isEnable = false;
			act();
			time = cd;
		}
	}

	IEnumerator Update()
	{
		while (true)
		{
			if (!isEnable)
			{
				time -= Time.deltaTime;
				if (time <= 0f)
				{
					isEnable = true;
				}
			}
			yield return new WaitForEndOfFrame();
		}
	}

	public void Stop()
	{
		task.Stop();
		task = null;
	}
}
