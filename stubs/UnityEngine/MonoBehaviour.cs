// Stand-in for Unity's MonoBehaviour (UnityEngine), written for this game: the base of the game's scripts, with coroutines and Invoke.
using System.Collections;

namespace UnityEngine
{
	/// <summary>
	/// The base of the game's scripts, which passes its coroutines and Invoke calls to the shared
	/// Coroutines and Engine code that FrameLoop runs.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken, m_Started, m_OnEnabled;

		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Coroutines.Start(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			IEnumerator routine = Engine.Call(this, methodName, value) as IEnumerator;
			if (routine == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return Coroutines.Start(this, routine, methodName);
		}
		public void StopCoroutine(string methodName) { Coroutines.Stop(this, c => c.m_Name == methodName); }
		public void StopAllCoroutines() { Coroutines.Stop(this, c => true); }

		public void Invoke(string methodName, float time) { Coroutines.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Coroutines.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke(string methodName) { Coroutines.s_Invokes.RemoveAll(i => ReferenceEquals(i.m_Owner, this) && i.m_Name == methodName); }
	}
}
