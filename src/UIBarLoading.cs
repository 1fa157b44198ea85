/*
 * A loading screen whose bar sprite grows toward a target width. Setting percent only moves the
 * target. UpdateProgress runs each frame and moves the drawn width by up to 300 pixels a second,
 * firing LoadBar.finished once the bar is full. On enable the bar restarts from zero and the
 * screen listens for EnterScene. On disable it runs the one-shot hided callback, clears finished
 * and, if a scene was entered in the meantime, starts the GK countdown.
 */
using System;
using UnityEngine;

/// <summary>
/// 血条式 
/// </summary>
public class UIBarLoading : UILoadingBase
{
    /// <summary>
    /// UILoading uses this as the first hint line index.
    /// </summary>
    protected const int Start = 4;

    public UISprite imgBar;

    protected LoadBar bar;

    protected bool isEnterGame;

    public Action hided;


    public override float percent
    {
        get
        {
            // The getter returns the drawn width ratio, not the last value set, so it lags behind
            // the target while the bar moves.
            return bar.percent;
        }
        set
        {
            bar.percent = value;
        }
    }
    public override void OnLoad()
    {
        base.OnLoad();

        //血条
        bar = new LoadBar(imgBar);
    }
    protected override void OnEnable()
    {
        base.OnEnable();

        bar.Play();

        // Paired with RemoveEvent in OnDisable, so EnterScene is counted only while the screen is
        // shown.
        EventManager.RegisterEvent(EventKey.EnterScene, new EventHandle(EnterGame));
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        //被动隐藏 下一个
        if (hided != null)
        {
            hided();
            // Cleared after use, so a callback runs for one hide only.
            hided = null;
        }
        // This clears handlers such as UILoading's Hide, which OnShow adds, so they do not pile up
        // across shows.
        bar.finished = null;

        if (isEnterGame)
        {
            GKManager.StartCountDown(true);
            isEnterGame = false;
        }

        EventManager.RemoveEvent(EventKey.EnterScene, new EventHandle(EnterGame));
    }

    private void EnterGame(object[] pArgs)
    {
        isEnterGame = true;
    }

    protected override void UpdateProgress()
    {
        bar.Update();
    }



    #region LoadBar 加载血条类

    public class LoadBar
    {
        public UISprite img;//血条

        private float full;//血条最大充满值
        private int mCur;//应该显示的宽度
        private float speed;//显示速度

        public Action finished;
        private bool isUpdate = true;

        public LoadBar(UISprite foreground, int full = 0)
        {
            img = foreground;
            this.full = full;
            // A full value of 0 or less takes the sprite's current width as the full length.
            if (full <= 0)
            {
                this.full = foreground.width;
            }
            speed = 2f;
        }


        public float percent
        {
            get
            {
                return img.width / full;
            }
            set
            {
                value = Mathf.Clamp01(value);
                // Example: a full length of 400 and a value of 0.5 give a target of 200 pixels.
                // Values outside 0 to 1 are clamped first.
                mCur = Mathf.RoundToInt(value * full);//应该赋予得值
            }
        }

        public void Update()
        {
            if (!isUpdate)
            {
                return;
            }

            // The step is at most 300 pixels a second, about 5 pixels in a 1/60 s frame, and the
            // int cast truncates the moved width.
            img.width = (int)Mathf.MoveTowards(img.width, mCur, Time.deltaTime * 300f);
            // Only a full bar stops the updates; a bar whose target is below full keeps being
            // updated every frame.
            if (img.width >= full)
            {
                if (finished != null)
                {
                    finished();
                }
                isUpdate = false;
            }
        }

        public void Play()
        {
            // Play resets isUpdate, which a finished bar leaves false, so the bar can run again.
            percent = 0f;
            img.width = 0;
            isUpdate = true;
        }
    }
    #endregion
}
