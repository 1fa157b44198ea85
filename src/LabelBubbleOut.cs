/*
 * Floats a text label upward and fades it out, then hides it and restores its alpha so it can be
 * played again.
 */
using System.Linq;

using UnityEngine;

using Holoville.HOTween;
using Holoville.HOTween.Core;

//冒泡表现，用来显示收益（强化后）
public class LabelBubbleOut : MonoBehaviour
{
    public UILabel lb;
    public int upPx = 30;

    public float upDuration = 0.3f;
    public float fadeDuration = 0.2f;
    private Sequence seq;
    public void Play(string msg, Vector3 start)
    {
        lb.text = msg;
        // right is the pivot-adjusted x converted from centre-origin to 0..Width coordinates. If
        // it falls outside that range, start.x is shifted by the overshoot.
        float right = start.x - lb.pivotOffset.x * lb.width + UIGlobal.Width / 2;
        if (right < 0)
        {
            start.x = start.x - right;
        }
        else if(right> UIGlobal.Width)
        {
            start.x = start.x - (right - UIGlobal.Width);
        }
        lb.cachedTransform.localPosition = start;
        lb.cachedGameObject.SetActive(true);
        seq = new Sequence(new SequenceParms().OnComplete(Hide));
        seq.Append(HOTween.To(lb.cachedTransform, upDuration, new TweenParms().Prop("localPosition", upPx * Vector3.up, true).Ease(EaseType.EaseInCubic)));
        seq.Append(HOTween.To(lb, fadeDuration, "alpha", 0));
        seq.Play();
    }

    void Hide()
    {
        lb.cachedGameObject.SetActive(false);
        lb.alpha = 1;
    }

    /// <summary>
    /// Kills a running tween so it no longer drives the destroyed label.
    /// </summary>
    void OnDestroy()
    {
        if (seq!=null)
        {
            seq.Kill();
        }
    }
}
