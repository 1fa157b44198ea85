/*
 * Plays an oil pickup animation: the sprite pops in, flies along a curved path from start to
 * target and fades, then hides and raises finished. The sequence is built once and restarted on
 * later plays.
 */
using System;
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

public class OilPick : MonoBehaviour
{
    public UISprite oil;
    GameObject group;
    public Transform start;
    public Transform target;
    Holoville.HOTween.Sequence anim;
    Vector3[] path;

    bool isCached;

    public event Action finished;

    void Awake()
    {
    }

    public void Play()
    {
        if (group==null)
        {
            group = oil.cachedGameObject;
        }
        oil.cachedTransform.localScale = Vector3.one * 0.2f;
        oil.alpha = 1;
        group.SetActive(true);

        if(anim == null)
        {
            int len = 3;
            path = new Vector3[len];
            path[0] = UIGlobal.GetPxPos(start);
            path[2] = UIGlobal.GetPxPos(target);

            // The midpoint drops by a random quarter to half of the vertical gap: start y 0 and
            // target y 400 give a midpoint y of 200, which ends up between y 0 and 100.
            float offsetY = path[2].y - path[0].y;
            path[1] = Vector3.Lerp(path[0], path[2], 0.5f);
            path[1].y -= UnityEngine.Random.Range(offsetY / 4, offsetY * 2 / 4);

            float durt1 = 0.6f;
            float durt2 = 1f;
            float durt3 = 0.3f;

			// AutoKill off keeps the sequence alive so Restart can replay it; the path stays fixed
			// from the first Play.
			anim = new Sequence(new SequenceParms().AutoKill(false).OnComplete(End));
            anim.Append(HOTween.To(oil.cachedTransform,
                durt1, new TweenParms().Prop("localScale", Vector3.one * 0.6f).Ease(
                    EaseType.EaseOutBounce)));
            anim.Append(HOTween.To(oil.cachedTransform,
                durt2, new TweenParms().Prop("localPosition",new PlugVector3Path(path,PathType.Linear)).AutoKill(false).Ease(EaseType.EaseInCubic)));
            anim.Append(HOTween.To(oil, durt3, "alpha", 0));
        }

        // Moved to the path start so the sprite does not sit at its previous end point during the
        // opening scale step.
        oil.cachedTransform.localPosition = path[0];
        anim.Restart();
    }

   

	void End()
    {
        if (group != null)
        {
            group.SetActive(false);
        }
        if (finished != null)
        {
            finished();
        }
    }

    public void Clear()
    {
        if (anim != null)
        {
            anim.Kill();
        }
    }
}
