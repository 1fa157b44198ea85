// Stand-in for HOTween's ABSTweenComponent (Holoville.HOTween), written for this game: time, loops, play state and OnComplete shared by Tweener and Sequence.
using System;

namespace Holoville.HOTween
{
	public interface IHOTweenComponent
	{
	}

	public abstract class ABSTweenComponent : IHOTweenComponent
	{
		internal float duration;
		internal float delay;
		internal int m_Loops = 1;
		internal LoopType loopType;
		internal bool autoKill = true;
		internal TweenCallback onComplete;
		internal TweenCallbackWParms onCompleteWParms;
		internal object[] onCompleteParms;
		float m_Elapsed;
		bool m_Backwards;
		bool m_Killed;

		public string id = "";
		public float timeScale = 1f;
		public int loops { set { m_Loops = value; } }
		public bool isPaused { get; private set; }
		public bool isComplete { get; private set; }
		public float position { get { return m_Elapsed; } set { GoTo(value); } }

		internal float fullDuration { get { return m_Loops < 0 ? float.PositiveInfinity : duration * m_Loops; } }

		// Moves the target(s) to the given time of one loop.
		internal abstract void Apply(float p_loopTime);

		internal virtual bool IsTargetAlive() { return true; }

		internal void Step(float p_deltaTime)
		{
			if (isPaused || (isComplete && !m_Backwards)) return;
			if (!IsTargetAlive()) { Kill(); return; }
			if (delay > 0)
			{
				delay -= p_deltaTime;
				if (delay > 0) return;
				p_deltaTime = -delay;
				delay = 0;
			}
			GoTo(m_Elapsed + p_deltaTime * timeScale * (m_Backwards ? -1f : 1f));
		}

		public bool GoTo(float p_time)
		{
			if (m_Killed) return false;
			float full = fullDuration;
			m_Elapsed = Math.Clamp(p_time, 0f, full);
			int loop = duration > 0 ? (int)(m_Elapsed / duration) : 0;
			float t = m_Elapsed - loop * duration;
			if (m_Elapsed >= full && m_Loops > 0)
			{
				loop = m_Loops - 1;
				t = duration;
			}
			if (loopType == LoopType.Yoyo && loop % 2 == 1) t = duration - t;
			Apply(t);
			bool wasComplete = isComplete;
			isComplete = m_Elapsed >= full;
			if (m_Backwards && m_Elapsed <= 0) isPaused = true;
			if (isComplete && !wasComplete)
			{
				if (onComplete != null) onComplete();
				if (onCompleteWParms != null) onCompleteWParms(new TweenEvent(onCompleteParms));
				if (autoKill) Kill();
			}
			return isComplete;
		}

		public void Play() { isPaused = false; }

		public void Pause() { isPaused = true; }

		public void PlayForward()
		{
			m_Backwards = false;
			isPaused = false;
		}

		public void PlayBackwards()
		{
			m_Backwards = true;
			isPaused = false;
		}

		public void Restart()
		{
			m_Backwards = false;
			isComplete = false;
			isPaused = false;
			GoTo(0f);
		}

		public void Rewind()
		{
			m_Backwards = false;
			isComplete = false;
			isPaused = true;
			GoTo(0f);
		}

		public void Kill()
		{
			m_Killed = true;
			HOTween.Remove(this);
		}

		/// <summary>
		/// The callback type is ignored, and every callback given here becomes the completion
		/// callback, the only type this stub's CallbackType names.
		/// </summary>
		public void ApplyCallback(CallbackType p_callbackType, TweenCallback p_callback)
		{
			onComplete = p_callback;
		}
	}
}
