// Stand-in for HOTween's TweenParms and SequenceParms (Holoville.HOTween), written for this game: what a tween is asked to do.
using System.Collections.Generic;

namespace Holoville.HOTween
{
	public class TweenParms
	{
		internal readonly List<string> propNames = new List<string>();
		internal readonly List<object> endVals = new List<object>();
		internal readonly List<bool> relatives = new List<bool>();
		internal EaseType easeType = EaseType.EaseOutQuad;
		internal float delay;
		internal int loops = 1;
		internal LoopType loopType;
		internal bool autoKill = true;
		internal TweenCallback onComplete;
		internal TweenCallbackWParms onCompleteWParms;
		internal object[] onCompleteParms;

		// p_endVal is the end value, or a PlugVector3Path to move along.
		public TweenParms Prop(string p_propName, object p_endVal, bool p_isRelative = false)
		{
			propNames.Add(p_propName);
			endVals.Add(p_endVal);
			relatives.Add(p_isRelative);
			return this;
		}

		public TweenParms NewProp(string p_propName, object p_endVal, bool p_isRelative)
		{
			propNames.Clear();
			endVals.Clear();
			relatives.Clear();
			return Prop(p_propName, p_endVal, p_isRelative);
		}

		public TweenParms Ease(EaseType p_easeType) { easeType = p_easeType; return this; }

		public TweenParms Delay(float p_delay) { delay = p_delay; return this; }

		public TweenParms AutoKill(bool p_active) { autoKill = p_active; return this; }

		public TweenParms Loops(int p_loops, LoopType p_loopType)
		{
			loops = p_loops;
			loopType = p_loopType;
			return this;
		}

		public TweenParms OnComplete(TweenCallback p_function) { onComplete = p_function; return this; }

		public TweenParms OnComplete(TweenCallbackWParms p_function, params object[] p_funcParms)
		{
			onCompleteWParms = p_function;
			onCompleteParms = p_funcParms;
			return this;
		}
	}

	public class SequenceParms
	{
		internal bool autoKill = true;
		internal TweenCallback onComplete;

		public SequenceParms AutoKill(bool p_active) { autoKill = p_active; return this; }

		public SequenceParms OnComplete(TweenCallback p_function) { onComplete = p_function; return this; }
	}
}
