// Stand-in for Unity's coroutines and Invoke (UnityEngine), written for this game: YieldInstruction, Coroutine,
// WaitForSeconds, WaitForEndOfFrame, AsyncOperation, ResourceRequest, and the scheduler the frame loop runs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal string m_Name;
		internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal object m_Wait;
		internal float m_ResumeAt;
		internal bool m_Done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public class AsyncOperation : YieldInstruction
	{
		/// <summary>
		/// Starts as done, so yielding an operation resumes at the next step; progress only jumps
		/// from 0 to 1, where Unity reports a fraction.
		/// </summary>
		public bool isDone { get; internal set; } = true;
		public float progress { get { return isDone ? 1f : 0f; } }
	}

	public class ResourceRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
	}

	internal static class Coroutines
	{
		internal sealed class Invocation
		{
			internal MonoBehaviour m_Owner;
			internal string m_Name;
			internal float m_Time, m_Rate;
		}

		internal static readonly List<Coroutine> s_List = new List<Coroutine>();
		internal static readonly List<Invocation> s_Invokes = new List<Invocation>();

		// Runs the routine up to its first yield at once, as Unity does.
		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (routine == null) return null;
			if (!owner.m_GameObject.IsLive)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { m_Owner = owner, m_Name = name };
			c.m_Stack.Push(routine);
			s_List.Add(c);
			Advance(c);
			return c;
		}

		internal static void Stop(MonoBehaviour owner, Predicate<Coroutine> match)
		{
			foreach (Coroutine c in s_List.ToArray())
				if (ReferenceEquals(c.m_Owner, owner) && match(c)) Finish(c);
		}

		static void Finish(Coroutine c)
		{
			c.m_Done = true;
			s_List.Remove(c);
		}

		static void Advance(Coroutine c)
		{
			while (true)
			{
				IEnumerator top = c.m_Stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); Finish(c); return; }
				if (c.m_Done) return;
				if (!moved)
				{
					c.m_Stack.Pop();
					if (c.m_Stack.Count == 0) { Finish(c); return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested) { c.m_Stack.Push(nested); continue; }
				c.m_Wait = y;
				if (y is WaitForSeconds w) c.m_ResumeAt = Time.time + w.m_Seconds;
				return;
			}
		}

		// Resumes the coroutines whose wait is over: at the end of the frame those that wait for it, else the others.
		internal static void Step(bool endOfFrame)
		{
			foreach (Coroutine c in s_List.ToArray())
			{
				if (c.m_Done) continue;
				if (!c.m_Owner || !c.m_Owner.m_GameObject.IsLive) { Finish(c); continue; }
				object w = c.m_Wait;
				bool ready = w is WaitForEndOfFrame ? endOfFrame
					: !endOfFrame && (w is WaitForSeconds ? Time.time >= c.m_ResumeAt
					: w is Coroutine k ? k.m_Done
					: w is AsyncOperation op ? op.isDone
					: w is WWW www ? www.isDone
					: true);
				if (ready) Advance(c);
			}
		}

		internal static void AddInvoke(MonoBehaviour owner, string name, float time, float rate)
		{
			s_Invokes.Add(new Invocation { m_Owner = owner, m_Name = name, m_Time = Time.time + time, m_Rate = rate });
		}

		internal static void RunInvokes()
		{
			foreach (Invocation i in s_Invokes.ToArray())
			{
				if (!i.m_Owner) { s_Invokes.Remove(i); continue; }
				if (Time.time < i.m_Time || !s_Invokes.Contains(i)) continue;
				if (i.m_Rate > 0f) i.m_Time += i.m_Rate;
				else s_Invokes.Remove(i);
				Engine.Call(i.m_Owner, i.m_Name, null);
			}
		}
	}
}
