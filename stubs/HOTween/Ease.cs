// Stand-in for HOTween's easing equations (Holoville.HOTween.Core), written for this game: the eases the game names.
using System;

namespace Holoville.HOTween.Core
{
	internal static class Ease
	{
		// Eased fraction for a fraction t of the duration (0..1).
		internal static float Apply(EaseType p_ease, float t)
		{
			const float HalfPi = MathF.PI / 2f;
			switch (p_ease)
			{
				case EaseType.EaseInSine: return 1f - MathF.Cos(t * HalfPi);
				case EaseType.EaseInOutSine: return (1f - MathF.Cos(MathF.PI * t)) / 2f;
				case EaseType.EaseOutQuad: return 1f - (1f - t) * (1f - t);
				case EaseType.EaseInCubic: return t * t * t;
				case EaseType.EaseOutCubic: return 1f - MathF.Pow(1f - t, 3f);
				case EaseType.EaseInOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - MathF.Pow(2f - 2f * t, 3f) / 2f;
				case EaseType.EaseInCirc: return 1f - MathF.Sqrt(1f - t * t);
				case EaseType.EaseOutBounce:
					if (t < 1f / 2.75f) return 7.5625f * t * t;
					if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
					if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
					t -= 2.625f / 2.75f;
					return 7.5625f * t * t + 0.984375f;
				case EaseType.EaseInElastic:
					if (t <= 0f || t >= 1f) return t;
					return -MathF.Pow(2f, 10f * (t - 1f)) * MathF.Sin((t - 1.075f) * 2f * MathF.PI / 0.3f);
				case EaseType.EaseOutElastic:
					if (t <= 0f || t >= 1f) return t;
					return MathF.Pow(2f, -10f * t) * MathF.Sin((t - 0.075f) * 2f * MathF.PI / 0.3f) + 1f;
				default: return t;
			}
		}
	}
}
