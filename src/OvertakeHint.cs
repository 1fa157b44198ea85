/*
 * Pops up the overtake combo count with a scale tween and hides it again after stayTime. OnLoad
 * builds one paused, reusable tween from a flat scale to full size. Show sets the text and
 * horizontal position and marks the Show state; the next Update restarts the tween and moves to
 * Stay. Once the clock finishes, the tween plays backwards and the state returns to Hide. OnLoad
 * must run before Show, Update or Reset.
 */
using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// 超车提示 单倍 倍
/// </summary>
public class OvertakeHint : MonoBehaviour
{
    
    public UILabel comboLabel;
    public float animTime = 0.3f;
    public float stayTime = 1f;
    public Vector2 boundry = new Vector2(-0.4f, 0.4f);
    
    private enum HintState
    {
        Show,
        Stay,
        Hide
    }

    private Tweener anim;

    private HintState state = HintState.Hide;

    private Clock clock;

    private Transform trans;

    private TweenVar tween;

    private const float Half = 0.5f;

    private static Vector3 SrcScale = new Vector3(10, 0, 0);

    public void OnLoad()
    {
        state = HintState.Hide;
        trans = this.transform;
        trans.localScale = SrcScale;
        anim = HOTween.To(trans, animTime, new TweenParms().Prop("localScale", Vector3.one).AutoKill(false).Ease(EaseType.EaseInCubic));
        anim.Pause();
        clock = new Clock();
        gameObject.SetActive(true);
    }

    public void Show(int combo, float x)
    {
        // A new Show while the hint is staying drops the pending hide timer.
        if(state == HintState.Stay)
        {
            clock.Clear();
        }
        if (HOTween.IsTweening(anim.id))
        {
            anim.GoTo(0);
        }
        this.state = HintState.Show;
        comboLabel.text = combo.ToString();
        x = Mathf.Clamp(x, -Half, Half);
        // Mathf.Lerp clamps t to 0..1: x of 0.5 becomes 1 and lands at 0.4 of activeWidth, while x
        // of 0.25 becomes 0.5 and lands at the centre.
        x /= Half;
        x = Mathf.Lerp(boundry.x, boundry.y, x);
        var pos = trans.localPosition;
        pos.x = x * UIManager.activeWidth;
        trans.localPosition = pos;
    }

    void Update()
    {
        switch (state)
        {
            case HintState.Show:
                anim.Restart();
                state = HintState.Stay;
                break;
            case HintState.Stay:
                if(clock.isDone(ref stayTime))
                {
                    clock.Clear();
                    anim.PlayBackwards();
                    state = HintState.Hide;
                }
                break;
            default: break;
        }
    }

    public void Reset()
    {
        if (HOTween.IsTweening(anim.id))
        {
            anim.GoTo(0);
        }
        state = HintState.Hide;
        trans.localScale = SrcScale;
    }
}
