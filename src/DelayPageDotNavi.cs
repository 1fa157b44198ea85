/*
 * Page dots that hide themselves after a delay. Setting isVisible true shows the dots and starts a
 * countdown, or clears the clock if one is already running. Update hides the dots when
 * clock.isDone reports visibleDuration done. Setting it false hides the dots and ends any
 * countdown. Adjust shows only the first count dots.
 */
using UnityEngine;

public class DelayPageDotNavi: PageDotNavi
{
    Clock clock;
    public float visibleDuration = 3;
    bool isCountDown;
    int max;
    Vector3 center;

    public override bool isVisible
    {
        set
        {
            if (value)
            {
                if (!isCountDown)
                {
                    isCountDown = true;
                    base.isVisible = value;
                }
                else
                {
                    clock.Clear();
                }
            }
            else
            {
                base.isVisible = value;
                if (isCountDown)
                {
                    isCountDown = false;
                    clock.Clear();
                }
            }
        }
    }

    public override void Load(int count, int page)
    {
        base.Load(count, page);
        clock = new Clock();
        max = dots.Length;
    }

    public void Center(Vector3 pos)
    {
        center = pos;
    }

    protected override void Update()
    {
        if (isCountDown)
        {
            if (clock.isDone(ref visibleDuration))
            {
                isVisible = false;
                isCountDown = false;
            }
        }
    }
	
    public void Adjust(int count)
    {
        if (count < max)
        {
            for (int i = 0; i < max; i++)
            {
                bool visible = i < count;
                dots [i].gameObject.SetActive(visible);
            }
            // Hidden dots shift the group right by half their width: with 5 dots, 3 shown and
            // dotWidth 10, that is 10 from center.
            float adj = (max - count) * dotWidth;
            dotGroup.localPosition = center + adj * Vector3.right / 2;
        }
    }
}
