using UnityEngine;

/// <summary>
/// Tutorial pointer on a screen widget. UITip holds: StoryUI id, message text id (0 for none),
/// arrow rotation in degrees, hide on click (0/1), focus hole visible (0/1, default 1), the widget's
/// own click advances (0/1, default 1). The step waits until its screen is showing, hands itself
/// to Tutorial, and Tutorial finishes it when the player answers.
/// </summary>
public class ActUI : ActionBase
{
    public int UIId { get; private set; }
    public string uiName { get; private set; }
    public string msg { get; private set; }
    public Vector2 offset { get; private set; }
    public Vector2 msgOffset { get; private set; }
    public int rotation { get; private set; }
    public bool clickHide { get; private set; }
    public float sleepTime { get; private set; }
    public bool isFocusEffectVisible { get; private set; }
    public bool isClickEnable { get; private set; }

    public ActUI(int pStoryId, int pIndex, StoryAction pStoryAction, ActionType pActionType)
    {
        Init(pStoryId, pIndex, pStoryAction, pActionType);

        int[] tip = pStoryAction.UITip;
        UIId = tip[0];
        msg = tip.Length > 1 && tip[1] > 0 ? ToolDispose.GetLangMsg(tip[1]) : string.Empty;
        rotation = tip.Length > 2 ? tip[2] : 0;
        clickHide = tip.Length > 3 && tip[3] != 0;
        isFocusEffectVisible = tip.Length <= 4 || tip[4] != 0;
        isClickEnable = tip.Length <= 5 || tip[5] != 0;
        offset = pStoryAction.UIOffset;
        msgOffset = pStoryAction.MsgOffset;
        sleepTime = pStoryAction.SleepTime;

        // The screen is the first part of the widget path, as Tutorial.OnShow reads it.
        string widgetPath;
        string name = string.Empty;
        StoryUI row = CsvTable<StoryUI>.GetRow(UIId);
        if (row != null && !string.IsNullOrEmpty(row.UIPath))
        {
            UIGlobal.SpiltWidgetPath(row.UIPath, out name, out widgetPath);
        }
        uiName = name;
    }

    public override void EntryAction()
    {
        base.EntryAction();

        // Without the tutorial overlay there is nothing to point with, so the step passes.
        if (Tutorial.instance == null)
        {
            FinishAction();
            return;
        }

        UIBase ui = UIManager.GetUIObject(uiName, false);
        if (ui != null && ui.InShowing())
        {
            Show();
        }
    }

    public override bool OpenUI(string pUIName)
    {
        if (pUIName != uiName || Tutorial.instance == null)
        {
            return false;
        }
        Show();
        return true;
    }

    public override void OnLeaveAction()
    {
        if (Tutorial.instance != null)
        {
            Tutorial.instance.Hide();
        }
    }

    private void Show()
    {
        Tutorial.instance.OnBegin(storyId, UIId, uiName);
        Tutorial.instance.OnShow(this);
    }
}
