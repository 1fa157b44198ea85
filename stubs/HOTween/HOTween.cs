// Stand-in for HOTween's HOTween (Holoville.HOTween), written for this game: makes tweens and advances them every frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Holoville.HOTween
{
	public class HOTween : MonoBehaviour
	{
		static readonly List<ABSTweenComponent> s_Tweens = new List<ABSTweenComponent>();
		static HOTween s_Driver;

		public static Tweener To(object p_target, float p_duration, TweenParms p_parms)
		{
			return Add(new Tweener(p_target, p_duration, p_parms, false));
		}

		public static Tweener To(object p_target, float p_duration, string p_propName, object p_endVal)
		{
			return To(p_target, p_duration, new TweenParms().Prop(p_propName, p_endVal));
		}

		public static Tweener From(object p_target, float p_duration, TweenParms p_parms)
		{
			return Add(new Tweener(p_target, p_duration, p_parms, true));
		}

		public static bool IsTweening(string p_id)
		{
			foreach (ABSTweenComponent t in s_Tweens)
				if (t.id == p_id && !t.isPaused && !t.isComplete) return true;
			return false;
		}

		internal static T Add<T>(T p_tween) where T : ABSTweenComponent
		{
			if (s_Driver == null)
			{
				GameObject go = new GameObject("HOTween");
				DontDestroyOnLoad(go);
				s_Driver = go.AddComponent<HOTween>();
			}
			s_Tweens.Add(p_tween);
			return p_tween;
		}

		internal static void Remove(ABSTweenComponent p_tween)
		{
			s_Tweens.Remove(p_tween);
		}

		void Update()
		{
			foreach (ABSTweenComponent t in s_Tweens.ToArray())
			{
				try { t.Step(Time.deltaTime); }
				catch (Exception e) { Debug.LogException(e); }
			}
		}
	}
}
