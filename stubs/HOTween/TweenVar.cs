// Stand-in for HOTween's TweenVar (Holoville.HOTween), written for this game: an eased value between two floats for a given elapsed time.
using System;
using Holoville.HOTween.Core;

namespace Holoville.HOTween
{
	public class TweenVar
	{
		public float startVal;
		public float endVal;
		public float duration;
		public EaseType easeType;
		float m_Elapsed;

		public TweenVar(float p_startVal, float p_endVal, float p_duration, EaseType p_easeType = EaseType.Linear)
		{
			startVal = p_startVal;
			endVal = p_endVal;
			duration = p_duration;
			easeType = p_easeType;
		}

		// p_elapsed is the time since the start, or with p_relative the time to add to the elapsed time.
		public float Update(float p_elapsed, bool p_relative = false)
		{
			m_Elapsed = Math.Clamp(p_relative ? m_Elapsed + p_elapsed : p_elapsed, 0f, Math.Max(duration, 0f));
			float r = duration > 0 ? Ease.Apply(easeType, m_Elapsed / duration) : 1f;
			return startVal + (endVal - startVal) * r;
		}
	}
}
