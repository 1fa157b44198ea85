/*
 * A race clock shown as minute and second labels. It counts up in Timer mode or down in CountDown
 * mode, ticking in Update while playing. Load sets the mode and the start value and, on its first
 * call, builds the color flash and the bounce tween; Play then starts the clock. Time is held as
 * whole minutes in m plus seconds in m_Time, which totalTime adds together. In countdown, the last
 * 11 seconds flash and bounce the labels with a sound about once a second, and reaching zero stops
 * the clock and calls over.
 */
using UnityEngine;
using Holoville.HOTween;
using System;

public class Timing : MonoBehaviour
{
    /// <summary>
    /// Play resets warningTemp to this value before each run.
    /// </summary>
    private const int WariningSec = 11;

    public const int OneMin = 60;
    public UILabel minLabel;
    public UILabel secLabel;
    public UILabel colonLabel;

    private TextColorFlash flash;

    int m;
    private bool mPlaying;

    public bool isPlaying { get { return mPlaying; } }

    RaceTimeType type;

    public float time { get { return m_Time; } }

    public float totalTime { get { return m_Time + m * OneMin; } }

    float cd;

    float m_Time;

    Transform parent;

    Tweener bubbleAnim;

    public Action over;

    /// <summary>
    /// Second mark of the last warning; the next one fires once m_Time has dropped a full second
    /// below it.
    /// </summary>
    int warningTemp;

    public void Play()
    {
        mPlaying = true;
        warningTemp = WariningSec;
        flash.Stop();
    }

    #region Load and Init
    public void Load(RaceTimeType type, int duration = 0)
    {
        this.type = type;
        switch (type)
        {
            case RaceTimeType.Timer:
                m_Time = 0;
                Ready(0, 0);
                break;
            // The duration in seconds is split into minutes and seconds, e.g. 125 gives 2 minutes
            // and m_Time 5.
            case RaceTimeType.CountDown:
                cd = duration;
                int sec = duration % OneMin;
                m_Time = sec;
                Ready(duration / OneMin, sec);
                break;
        }

        if (flash == null)
        {
            flash = new TextColorFlash(new UILabel[] { colonLabel, secLabel, minLabel }, 1f, Color.red);
        }

        // The tween is built once, kept alive with AutoKill(false) and paused, so each warning can
        // Restart it to bounce the labels' parent toward scale 1.4.
        if (parent == null)
        {
            parent = minLabel.cachedTransform.parent;
            bubbleAnim = HOTween.To(parent, 1f, new TweenParms().
            AutoKill(false).
            Prop("localScale", Vector3.one * 1.4f).
            Ease(EaseType.EaseOutElastic).
            Loops(1, LoopType.Yoyo));
            bubbleAnim.Pause();
        }
    }

    void Ready(int min, int sec)
    {
        m = min;
        float s = sec;
        SetMin(ref m);
        SetSec(ref s);
    }
    #endregion

    public  void Pause(bool value) { mPlaying = !value; }

    /// <summary>
    /// Works in Timer mode only and carries a minute when seconds pass 60, e.g. 50 plus 15 gives 5
    /// seconds and one more minute; Play makes the next Update redraw the seconds.
    /// </summary>
    public  void Extend(float sec)
    {
        if (type != RaceTimeType.Timer)
            return;

        m_Time += sec;
        if (m_Time > 60f)
        {
            m_Time -= 60f;
            m++;
            SetMin(ref m);
        }

        Play();
        
    }

    void Update()
    {
        if (mPlaying)
        {
            if (type == RaceTimeType.Timer)
            {
                m_Time += Time.deltaTime;

                if (m_Time >= 60f)
                {
                    m_Time -= 60f;
                    m++;
                    SetMin(ref m);
                }
                SetSec(ref m_Time);
            }
            else
            {
                m_Time -= Time.deltaTime;
                // Warnings only in the final minute, once the seconds reach 11 or below.
                if (m < 1 && m_Time <= 11f)
                {
                    // Play sets warningTemp to 11, so at m_Time 10.0 the gap reaches 1 and a
                    // warning fires; warningTemp becomes (int)10.5 = 10, and the next warning
                    // comes at 9.0.
                    if (warningTemp - m_Time >= 1f)
                    {
                        if (!flash.enabled)
                        {
                            flash.Play();
                        }
                        bubbleAnim.Restart();
                        warningTemp = (int)(m_Time + 0.5f);
                        
                        AudioManager.Instance.PlayAudio(226);
                    }
                }

                // At zero the seconds wrap up by 60 and a minute is borrowed; with no minutes left
                // the clock stops at 0 and calls over once, since mPlaying is now false.
                if (m_Time <= 0)
                {
                    m_Time += OneMin;
                    if (m <= 0)
                    {
                        mPlaying = false;
                        m_Time = 0;

                        if (over != null)
                        {
                            over();
                        }
                    }
                    else
                    {
                        m--;
                        SetMin(ref m);
                    }
                }

               
                SetSec(ref m_Time);
            }
        }

        // The flash is updated whether or not the clock is playing.
        if (flash != null)
        {
            flash.Update();
        }
        
    }

    void SetSec(ref float value)
    {
        secLabel.text = string.Format("{0:F2}", value);
    }

    void SetMin(ref int value)
    {
        minLabel.text = value.ToString();
    }

    internal void Hide()
    {
        flash.Stop();
    }
}
