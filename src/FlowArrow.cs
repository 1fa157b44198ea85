/*
 * Plays a repeating flow of arrow sprites that fade and slide in turn. On first enable FlowArrow
 * takes its sprites, from its children when none are assigned, and picks the start edge and slide
 * direction from the widget's pivot. It wraps each sprite in an Anim. Every duration seconds
 * Update starts the next Anim and steps all of them. Each Anim eases a 0-to-1 value over
 * alphaTime, shrinking width from 50 to 40, fading alpha to zero and sliding by movePx.
 */
using UnityEngine;
using Holoville.HOTween;

class Spawner
{
    public UISprite[] arrows;
    public Vector3 dir;
    public float px = 10;
    public float duration = 0.3f;

    public Spawner()
    {

    }
}

class FlowArrow : MonoBehaviour
{
    public class Anim
    {
        UISprite sprite;
        Transform trans;
        TweenVar anim;
        bool enable;
        float temp;
        Vector3 start;
        float distance;

        public Anim(UISprite tex, Vector3 start, float pxInDistance, float duration)
        {
            anim = new TweenVar(0, 1, duration);
            sprite = tex;
            trans = sprite.transform;
            this.start = start;
            trans.localPosition = start;
            sprite.alpha = 0;
            distance = pxInDistance;

            // The static ease is read once here, so changing FlowArrow.ease later affects only
            // Anims built afterwards.
            anim.easeType = ease;
        }

        public void play()
        {
            temp = 0;
            enable = true;
        }

        public void Update()
        {
            if (enable)
            {
                temp += Time.deltaTime;
                float t = anim.Update(temp);
                sprite.width = (int)Mathf.Lerp(50, 40, t);
                sprite.alpha = 1 - t;
                trans.localPosition = start + Vector3.right * distance * t;
            }
        }

        public void Stop()
        {
            temp = 0;
            sprite.alpha = anim.startVal;
            enable = false;
        }
    }

    public UISprite[] arrows;
    public float alphaTime = 0.2f;
    public float movePx = 10;
    public float duration = 0.3f;
    float next;
    bool isCached;
    public static EaseType ease = EaseType.EaseOutCubic;

    Anim[] flashes;

    int index;

    void OnEnable()
    {
        if (!isCached)
        {
            if (null == arrows || arrows.Length <= 0)
            {
                arrows = gameObject.GetComponentsInChildren<UISprite>(true);
            }
            UIWidget wighet = GetComponent<UIWidget>();
            UIWidget.Pivot pivot = wighet.pivot;
            Vector3 start;
            int dir = 1;
            if (pivot == UIWidget.Pivot.Left)
            {
                // A Left pivot starts the arrows at the right edge and slides them left; any other
                // pivot starts at -width and slides right.
                start = Vector3.right * wighet.width;
                dir = -1;
            }
            else
            {
                start = -Vector3.right * wighet.width;
            }
			
            movePx = Mathf.Clamp(movePx, 0, wighet.width);
            flashes = new Anim[arrows.Length];
            for (int i = 0; i < arrows.Length; i++)
            {
                flashes[i] = new Anim(arrows [i], start, movePx * dir, alphaTime);
            }
            // With isCached set, later enables reuse the built Anims and skip all of this setup.
            arrows = null;
            isCached = true;
        }
    }

    void Update()
    {
        if (isCached)
        {

            if (Time.time > next)
            {
                next = Time.time + duration;
                flashes [index].play();

                index++;
                // index wraps around, so with 3 arrows the starts go 0, 1, 2, 0 and so on.
                index %= flashes.Length;
            }

            for (int i = 0; i < flashes.Length; i++)
            {
                flashes [i].Update();
            }
        }
    }

    void Disable()
    {
        flashes [index].Stop();
        index = 0;
    }
}
