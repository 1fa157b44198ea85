// Stand-in for Unity's legacy Animation, AnimationState and AnimationClip (UnityEngine), written for this game: keeps the states' values.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
	}

	public class AnimationState
	{
		public float speed { get; set; } = 1f;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();

		public AnimationClip clip { get; set; }

		public AnimationState this[string name]
		{
			get
			{
				AnimationState state;
				if (!m_States.TryGetValue(name, out state)) m_States[name] = state = new AnimationState();
				return state;
			}
		}
	}
}
