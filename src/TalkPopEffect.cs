/*
 * Frame-driven scale-in for a UI transform. Play sets the scale to zero and enables it. Each
 * Update, called by the owner, advances an eased 0-to-1 value over the duration and applies it as
 * uniform scale. Once the value reaches 1 it is pinned to exactly 1 and the effect disables.
 */
using UnityEngine;
using Holoville.HOTween;

public class TalkPopEffect
{
    public EaseType ease
    {
        set
        {
            anim.easeType = value;
        }
    }

    public bool enabled
    {
        get;
        private set;
    }

    TweenVar anim;
    float past;
    float t;
    Transform widget;

    public TalkPopEffect(Transform widget, float duration)
    {
        anim = new TweenVar(0, 1, duration);
        anim.easeType = EaseType.EaseInElastic;
        this.widget = widget;
        enabled = false;
    }

    public void Update()
    {
        if (enabled)
        {
            past += Time.deltaTime;
            t = anim.Update(past);
            if (t >= 1)
            {
                past = 0;
                t = 1;
                enabled = false;
            }
            widget.localScale = Vector3.one * t;
        }
    }

    public void Play()
    {
        enabled = true;
        widget.localScale = Vector3.zero;
    }

    public void Play(Transform widget)
    {
        this.widget = widget;
        Play();

    }

}
