// Stand-in for HOTween's enums, callbacks and TweenEvent (Holoville.HOTween), written for this game.
namespace Holoville.HOTween
{
	public delegate void TweenCallback();

	public delegate void TweenCallbackWParms(TweenEvent p_callbackData);

	public class TweenEvent
	{
		public object[] parms { get; private set; }

		internal TweenEvent(object[] p_parms) { parms = p_parms; }
	}

	public enum EaseType
	{
		Linear, EaseInSine, EaseInOutSine, EaseOutQuad, EaseInCubic, EaseOutCubic, EaseInOutCubic, EaseInCirc,
		EaseOutBounce, EaseInElastic, EaseOutElastic
	}

	public enum LoopType { Restart, Yoyo }

	public enum PathType { Linear, Curved }

	public enum CallbackType { OnComplete }
}

namespace Holoville.HOTween.Path
{
	public class HOPath
	{
	}
}
