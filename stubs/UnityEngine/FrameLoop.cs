// Stand-in for Unity's player loop (UnityEngine), written for this game: the one entry the host calls to run frames.
using System;
using System.Collections;

namespace UnityEngine
{
	public static class FrameLoop
	{
		public const float Step = 1f / 45f;

		public static bool QuitRequested { get; internal set; }

		// One frame: Start for new behaviours, FixedUpdate, Update, coroutines, Invokes, LateUpdate,
		// end-of-frame coroutines, then the Destroys that are due.
		public static void RunFrame()
		{
			Time.Advance(Step);
			Input.NextFrame();
			foreach (MonoBehaviour mb in Engine.s_Behaviours.ToArray())
			{
				if (!mb.m_OnEnabled || mb.m_Started || mb.m_Destroyed) continue;
				mb.m_Started = true;
				if (Engine.Message(mb, "Start") is IEnumerator routine) Coroutines.Start(mb, routine, null);
			}
			Send("FixedUpdate");
			Send("Update");
			Coroutines.Step(false);
			Coroutines.RunInvokes();
			Send("LateUpdate");
			Coroutines.Step(true);
			Engine.RunDestroys();
			// As the player quits, every behaviour is sent OnApplicationQuit once.
			if (QuitRequested && !s_QuitSent) { s_QuitSent = true; Send("OnApplicationQuit"); }
		}

		static bool s_QuitSent;

		static void Send(string message)
		{
			foreach (MonoBehaviour mb in Engine.s_Behaviours.ToArray())
				if (mb.m_OnEnabled && mb.m_Started && !mb.m_Destroyed) Engine.Message(mb, message);
		}

		// Runs frames until Application.Quit() or until `seconds` of frame time have passed (seconds <= 0: until quit).
		public static void Run(float seconds)
		{
			long frames = seconds > 0f ? (long)Math.Ceiling(seconds / Step) : long.MaxValue;
			System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
			for (long i = 0; i < frames && !QuitRequested; i++)
			{
				RunFrame();
				// Frames keep to the clock, as on the device: downloads and their time-outs run in real time.
				long wait = (long)((i + 1) * Step * 1000) - clock.ElapsedMilliseconds;
				if (wait > 0) System.Threading.Thread.Sleep((int)wait);
			}
		}
	}
}
