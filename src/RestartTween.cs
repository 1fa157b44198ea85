/*
 * Replays a set of UITweeners from the start each time the object is enabled, or whenever Replay
 * is called. Before the first replay, Cached moves vertical position tweens once to suit the
 * current screen height.
 */
using UnityEngine;

public class RestartTween : MonoBehaviour
{
    public UITweener[] tweens;

    public bool isRestartOnEnable = true;

    bool isCached = false;
    float realHeight;
    void Cached()
    {
        isCached = true;

        for (int i = 0; i < tweens.Length; i++)
        {
            if (tweens[i] != null)
            {
                var t = tweens[i] as TweenPosition;
                
                    if (t != null)
                    {
                        Vector3 one = t.from - t.to;
                        // Only position tweens that move more than 5 units on y are adjusted, and
                        // both ends move by the same amount. With manualHeight 720 and height 640,
                        // offsety is 40 and both from and to move 40 down. A larger height gives a
                        // negative offset and moves them up, and the integer halving drops an odd
                        // unit.
                        bool check = Mathf.Abs(one.y) > 5;
                        if (check)
                        {   
                            //UI保持垂直居中
                            int offsety = UIGlobal.manualHeight - UIGlobal.height;
                            offsety /= 2;

                            //根据不同分辨率下调整距离
                            t.from -= Vector3.up * offsety;
                            t.to -= Vector3.up * offsety;
                        }
                    }
            }
        }
    }

    public void OnEnable()
    {
        if (isRestartOnEnable && tweens != null)
        {
            Replay();
        }
    }

    public void Replay()
    {
        if (isCached == false)
        {
            Cached();
        }

        for (int i = 0; i < tweens.Length; i++)
        {
            tweens[i].tweenFactor = 0f;
            tweens[i].Play(true);
        }
    }
}
