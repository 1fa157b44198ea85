/*
 * Shows an integer countdown as a sprite and also tracks a fractional progress that can drive an
 * animation. Play sets the starting number and enables ticking. The owner must then call Update
 * every frame. Update counts whole seconds in unscaled real time and swaps the sprite on each one.
 * When the number reaches zero it stops and raises finished. Pause freezes every value, while Stop
 * disables ticking and clears the partial second.
 */
using UnityEngine;

/// <summary>
/// 用图片显示CD时间，倒计时是整数，参数为总时间，当前时间是浮点数，可用于播放动画
/// </summary>
public class ImageCD:ITimer
{
    /// <summary>
    /// 图片引用
    /// </summary>
    UISprite img;

    /// <summary>
    /// 各数字对应的图片名
    /// </summary>
    string[] nums;

    /// <summary>
    /// Part of the current second collected by Update; each time it passes 1, the shown number
    /// drops by one and 1 is subtracted.
    /// </summary>
    float sec;

    /// <summary>
    /// 总时间
    /// </summary>
    float total;

    /// <summary>
    /// Seconds left, reduced continuously every frame so progress moves smoothly between number
    /// changes.
    /// </summary>
    float elapsed;

    int mNum;

    /// <summary>
    /// The setter changes the sprite only for values from 1 to nums.Length, using nums[value - 1];
    /// with three names, 3 shows nums[2], while 0 or 4 leave the sprite as it was.
    /// </summary>
    protected virtual int num{
        get{
            return mNum;
        }
        set{
            mNum=value;
            if (mNum <= nums.Length)
            {
                if (mNum > 0)
                {
                    img.spriteName = nums[value - 1];
                }
            }
            
        }
    }

    public ImageCD(UISprite img, string[] nums)
    {
        this.img = img;
        this.nums = nums;
    }

    public event System.Action finished;

    public float progress { get; private set; }

    public bool isEnabled { get; private set; }

    /// <summary>
    /// 开始倒计时
    /// </summary>
    /// <param name="sec"></param>
    public void Play(int sec)
    {
        total = sec;
        // Example with Play(3): progress starts at 1.0, is about 0.67 after one second and reaches
        // 0 as the number hits zero.
        elapsed = total;
        num = sec;
        isEnabled = true;
    }

    public void Update()
    {
        if (isEnabled)
        {
            elapsed -= RealTime.deltaTime;
            sec += RealTime.deltaTime;
            if (sec >= 1.0f)
            {
                sec -= 1.0f;
                // With Play(3) the number goes 3, 2, 1, 0 at one-second steps, and the third step
                // ends the countdown and fires finished once.
                num--;
                if (mNum <= 0)
                {
                    Stop();
                    if (finished != null)
                    {
                        finished();
                    }
                }
            }
            //进度相对总时间比，注意sec并没有归零，不要改变sec以适应progress
            progress = elapsed / total;
        }
    }

    public void Stop()
    {
        isEnabled = false;
        sec = 0;
    }

    /// <summary>
    /// 暂停、继续，保持数据不变
    /// </summary>
    /// <param name="value"></param>
    public void Pause(bool value)
    {
        isEnabled = !value;
    }
}
