/*
 * ButtonCD runs a cooldown on a skill button by shrinking a mask sprite's fill from 1 to 0 inside
 * a coroutine Task, then raises finished when it ends. BuffBtnCreator picks and sets up the skill
 * button type for the current game mode. In Normal and Infinite modes Create returns a CdBuffBtn
 * fed from the player's girl tech and its csv rows. In JinJi mode it returns a PickBuffBtn. It
 * then sets the shared button's enabled and active state.
 */
using UnityEngine;

/// <summary>
/// 技能按钮封装
/// </summary>
public class ButtonCD
{
    /// <summary>
    /// cd遮罩，操作这个遮罩的渐变来显示cd
    /// </summary>
    private UISprite mask;

    private Task task;

    /// <summary>
    /// cd时间
    /// </summary>
    private float cd;

    /// <summary>
    /// cd结束回调，通知技能释放
    /// </summary>
    public event System.Action finished;

    /// <summary>
    /// 释放是否正常
    /// </summary>
    public bool isPlay { get; private set; }

    public ButtonCD(UISprite mask)
    {
        this.mask = mask;
    }
    /// <summary>
    /// 释放时的cd
    /// </summary>
    /// <param name="cd"></param>
    public void Play(float cd)
    {
        // A second Play while a cooldown is running is ignored, so the running timer is never
        // restarted.
        if (!isPlay)
        {
            isPlay = true;
            this.cd = cd;
            mask.fillAmount = 1;
            task = new Task(CDing(cd));
        }
    }

    private System.Collections.IEnumerator CDing(float duration)
    {
        // The fill is the remaining time over the full cd: with cd 2 and 0.5 s elapsed, duration
        // is 1.5 and the mask shows 0.75.
        while (duration > 0)
        {
            duration -= Time.deltaTime;
            mask.fillAmount = duration / cd;
            yield return null;
        }
        if (finished != null)
        {
            finished();
        }

        Stop();
    }

    public void Stop()
    {
        isPlay = false;
        // Only a task that exists and still reports Running is stopped and has its mask cleared;
        // the task reference is dropped either way.
        if (task != null && task.Running)
        {
            task.Stop();
            mask.fillAmount = 0;

            //cd间隔太快，BuffCB不会正常回调
            StoryManager.TouchStoryManual();
        }
            task = null;
    }

    public void Pause(bool value)
    {
        if (task != null)
        {
            if (value)
            {
                task.Pause();
            }
            else
            {
                task.Unpause();
            }
        }
    }
}

/// <summary>
/// 技能按钮
/// </summary>
[System.Serializable]
public class BuffBtnCreator
{
	public UISprite icon;
	
	public UISprite mask;

	public UIButton btn;

	public BuffBtnBase Create()
	{
        BuffBtnBase btnBase = null;
        bool isActive = true;
        bool isEnable = true;
        switch (UIGame.gt)
        {
            case GameType.Normal:
            case GameType.Infinite:
                var tBtn = new CdBuffBtn(btn, icon, mask);
                var tech = PlayerInfo.girlTech;
                // A girl tech that is not enabled hides the button entirely; an enabled one can
                // still be greyed out when its DisableGKs rule excludes the current level.
                isActive = tech.isEnable;
                isEnable = isActive;
                if (isActive)
                {
                    var girlTech = CsvTable<TechGirl>.GetRow(tech.girl);
                    isEnable = GirlGlobal.EnableInGK(girlTech.DisableGKs);
                    var img = CsvTable<Img>.GetRow(girlTech.TechIconID);
                    tBtn.Show(img.Name, tech.buffID);
                    tBtn.duration = tech.cd;
                }
                btnBase = tBtn;
                break;
            case GameType.JinJi:
                btnBase = new PickBuffBtn(btn, icon);
                break;
        }
        btn.isEnabled = isEnable;
        btnBase.btn.gameObject.SetActive(isActive);
        return btnBase;
	}
}
