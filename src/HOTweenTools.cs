using Holoville.HOTween;
using UnityEngine;

/// <summary>
/// HOTween shortcuts for the HUD.
/// </summary>
public static class HOTweenTools
{
    /// <summary>
    /// Sets the scale to from, then tweens it to to over duration seconds.
    /// </summary>
    public static void Scale(Transform target, Vector3 from, Vector3 to, float duration)
    {
        target.localScale = from;
        HOTween.To(target, duration, new TweenParms().Prop("localScale", to));
    }
}
