// Stand-in for HOTween's Sequence (Holoville.HOTween), written for this game: plays appended tweens one after another (made paused, as HOTween's are).
using System.Collections.Generic;

namespace Holoville.HOTween
{
	public class Sequence : ABSTweenComponent
	{
		readonly List<ABSTweenComponent> m_Items = new List<ABSTweenComponent>();
		readonly List<float> m_Starts = new List<float>();
		readonly List<bool> m_Reached = new List<bool>();
		float m_LastTime;

		public Sequence(SequenceParms p_parms)
		{
			autoKill = p_parms.autoKill;
			onComplete = p_parms.onComplete;
			Pause();
			HOTween.Add(this);
		}

		// Returns the sequence's new duration.
		public float Append(IHOTweenComponent p_twMember)
		{
			ABSTweenComponent item = (ABSTweenComponent)p_twMember;
			HOTween.Remove(item);
			item.autoKill = false;
			m_Items.Add(item);
			m_Starts.Add(duration);
			m_Reached.Add(false);
			duration += item.fullDuration;
			return duration;
		}

		internal override void Apply(float p_loopTime)
		{
			bool back = p_loopTime < m_LastTime;
			m_LastTime = p_loopTime;
			int n = m_Items.Count;
			for (int k = 0; k < n; k++)
			{
				int i = back ? n - 1 - k : k;
				if (p_loopTime < m_Starts[i] && !m_Reached[i]) continue;
				m_Reached[i] = true;
				m_Items[i].GoTo(p_loopTime - m_Starts[i]);
			}
		}
	}
}
