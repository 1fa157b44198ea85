// Stand-in for Unity's Animator, AnimatorStateInfo and RuntimeAnimatorController (UnityEngine), written for this game:
// keeps the parameters set on it; no state machine runs (the controllers are art, not here).
using System.Collections.Generic;

namespace UnityEngine
{
	public class RuntimeAnimatorController : Object
	{
	}

	public struct AnimatorStateInfo
	{
		internal string m_Name;
		public float normalizedTime { get; internal set; }
		public bool IsName(string name) { return m_Name != null && m_Name == name; }
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> m_Params = new Dictionary<string, object>();
		string m_State;
		float m_StateTime;

		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
		public float speed { get; set; } = 1f;

		public void SetTrigger(string name) { m_Params[name] = true; }
		public void SetBool(string name, bool value) { m_Params[name] = value; }
		public void SetInteger(string name, int value) { m_Params[name] = value; }
		public void SetFloat(string name, float value) { m_Params[name] = value; }
		public bool GetBool(string name) { object v; return m_Params.TryGetValue(name, out v) && v is bool b && b; }
		public float GetFloat(string name) { object v; return m_Params.TryGetValue(name, out v) && v is float f ? f : 0f; }

		// Enters the named state; its normalized time counts the seconds since (a state lasts one second here).
		public void Play(string stateName) { m_State = stateName; m_StateTime = Time.time; }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			AnimatorStateInfo info = new AnimatorStateInfo();
			info.m_Name = m_State;
			info.normalizedTime = m_State != null ? (Time.time - m_StateTime) * speed : 0f;
			return info;
		}

		public bool IsInTransition(int layerIndex) { return false; }
	}
}
