// Stand-in for UFPS's vp_Timer, written for this game: runs callbacks after a delay in game time, repeated as asked.
using System.Collections.Generic;
using UnityEngine;

public class vp_Timer : MonoBehaviour
{
	public delegate void Callback();

	public class Handle
	{
		internal Callback callback;
		internal float delay;
		internal float dueTime;
		internal int iterations;

		public bool Active { get { return s_Timers.Contains(this); } }

		public void Cancel()
		{
			s_Timers.Remove(this);
		}
	}

	static readonly List<Handle> s_Timers = new List<Handle>();
	static vp_Timer s_Driver;

	public static void In(float delay, Callback callback, Handle timerHandle = null)
	{
		In(delay, callback, 1, timerHandle);
	}

	// iterations below 1 repeat without end.
	public static void In(float delay, Callback callback, int iterations, Handle timerHandle = null)
	{
		if (s_Driver == null)
		{
			GameObject go = new GameObject("Timers");
			DontDestroyOnLoad(go);
			s_Driver = go.AddComponent<vp_Timer>();
		}
		Handle handle = timerHandle ?? new Handle();
		handle.Cancel();
		handle.callback = callback;
		handle.delay = delay;
		handle.dueTime = Time.time + delay;
		handle.iterations = iterations;
		s_Timers.Add(handle);
	}

	void Update()
	{
		foreach (Handle handle in s_Timers.ToArray())
		{
			if (!handle.Active || Time.time < handle.dueTime) continue;
			if (handle.callback.Target is Object target && target == null)
			{
				handle.Cancel();
				continue;
			}
			if (--handle.iterations == 0) handle.Cancel();
			else handle.dueTime += handle.delay;
			try { handle.callback(); }
			catch (System.Exception e) { Debug.LogException(e); }
		}
	}
}
