/*
 * Pause popup that stops the game while enabled and resumes it when disabled, offering continue,
 * restart, quit and a vibration toggle. Restart and quit both close the popup first. Restart
 * reloads the current level's scene. Quit runs Quiting through UIChange.instance.LoadAys and jumps
 * to the menu that matches the level type.
 */
using UnityEngine;

/// <summary>
/// 暂停菜单
/// </summary>
public class PauseMenu : PopupBase
{
    /// <summary>
    /// 重开按钮
    /// </summary>
    public UIButton btnRestart;

    /// <summary>
    /// 退出按钮
    /// </summary>
    public UIButton btnQuit;

    /// <summary>
    /// 继续游戏按钮
    /// </summary>
    public UIButton btnContinue;

    /// <summary>
    /// 震动按钮
    /// </summary>
    public UIButton btnVib;

    /// <summary>
    /// 震动按钮拥有开关状态的图片
    /// </summary>
    private UISprite vibState;

    public GameObject window;

    public override void OnLoad()
    {
        base.OnLoad();
        EventDelegate.Add(btnContinue.onClick, Continue);
        EventDelegate.Add(btnRestart.onClick, Restart);
        EventDelegate.Add(btnQuit.onClick, Quit);
        EventDelegate.Add(btnVib.onClick, OnVibChange);

        //震动按钮拥有2张图片 开关两种状态
        vibState = btnVib.transform.FindChildWidget<UISprite>("Sprite");
        var isVib = Save.GetSettingsData().isVibOn;
        vibState.spriteName = isVib ? "On" : "Off";
    }

    /// <summary>
    /// 处理震动开关
    /// </summary>
    private void OnVibChange()
    {
        var settings = Save.GetSettingsData();
        // The flag is flipped on the object that Save.GetSettingsData returns, and turning it on
        // triggers a vibration.
        settings.isVibOn = !settings.isVibOn;
        var isVib = settings.isVibOn;
        if (isVib)
        {
            ToolDispose.Vibrate(true);
        }
        vibState.spriteName = isVib ? "On" : "Off";
    }

    /// <summary>
    /// 禁用退出 重开按钮
    /// </summary>
    /// <param name="value"></param>
    public void DisableQuit(bool value)
    {
        // Passing true disables both quit and restart; passing false enables them again.
        btnQuit.isEnabled = !value;
        btnRestart.isEnabled = !value;
    }

    public override void OnShow()
    {
        base.OnShow();
    }

    void OnEnable()
    {
        UIGlobal.Pause(true, true);
    }

    void OnDisable()
    {
        UIGlobal.Pause(false, true);
    }

    /// <summary>
    /// 暂停期间选择重新开始
    /// </summary>
    public void Restart()
    {
        // Continue pops the menu out before the scene is left and entered again with the same
        // level id.
        Continue();
        //关闭对话框和复活界面
        UIGlobal.Hide<UIDialog>();
        UIGlobal.Hide<UIRevive>();

        UIChange.DirectShow("Game", false);
        UIChange.ShowLoadingFor(UIGame.gt);
        SceneManager.LevelScene();
        SceneManager.EnterScene(RaceLevel.Need.id);
    }

    /// <summary>
    /// 继续游戏
    /// </summary>
    public void Continue()
    {
        OnPopOut();
    }

    /// <summary>
    /// 暂停时退出游戏
    /// </summary>
    private void Quiting()
    {
        Continue();
        UIChange.DirectShow("Game", false);
		UIChange.instance.LeaveRace();
        var gk = RaceLevel.Need.gk.gkType;
        // Endless levels return to Unlimit, Race levels to JinJi, and every other type to
        // Chapters.
        switch (gk)
        {
            case GKType.Endless:
                UIChange.instance.JumpTo("Unlimit");
                break;
            case GKType.Race:
                UIChange.instance.JumpTo("JinJi");
                break;
            default:
                UIChange.instance.JumpTo("Chapters");
                break;
        }
    }

    /// <summary>
    /// 暂停时退出游戏
    /// </summary>
    public void Quit()
    {
        UIChange.instance.LoadAys(Quiting, null);
    }
}
