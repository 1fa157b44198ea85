/*
 * Runs the on-screen guide for scripted story steps. Enter and Leave pass each screen's type name
 * to StoryManager and GiftBagPopManager and remember that name. OnBegin then starts a story: it
 * locks that screen, drops the top bar's focus and adjusts the car switcher. OnShow takes one
 * ActUI step, finds its widget (directly or by polling through WaitUIInit) and hands it to
 * OnPointWidget, which draws the mask, arrow and tip and waits for the widget's own click or for
 * any left click seen in LateUpdate. NextHint reports the step to StoryManager, and OnFinished
 * undoes what OnBegin changed.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// 剧情的步骤执行
/// </summary>
public class Tutorial : MonoBehaviour 
{
    public enum BtnType
    {
        NguiBtn,
        NguiListener,
    }
    /// <summary>
    /// Set in Awake; other classes reach the guide through this field.
    /// </summary>
    public static Tutorial instance;
    private UIBase current;
    private Transform curTrans;
    /// <summary>
    /// True from OnBegin until the matching OnFinished. OnShow, LateUpdate and the WaitUIInit
    /// callbacks do nothing while it is false.
    /// </summary>
    public bool isEnable { get; private set; }
    private GameObject group;
    private UIPanel panel;

    /// <summary>
    /// Set when the pointed widget cannot be hooked as a button, so LateUpdate advances on the next
    /// left mouse press anywhere on screen.
    /// </summary>
    private bool waitClick;
    public TipPool pool;
    private ArrowHint arrow;
    private ArrowTip tip;

    private ActUI cur;
    /// <summary>
    /// Type name of the screen last passed to Enter or Leave, or the newUI override given to
    /// OnBegin. OnBegin locks this screen and it is passed to cold.
    /// </summary>
    private string uiName;
    /// <summary>
    /// Story id given to OnBegin, which IsFinished and OnFinished compare against. It is 0 before
    /// any story and -1 after one finishes.
    /// </summary>
    private int whichStory;
    public MaskFocus maskEffect;
    private GameObject hole;
    private BtnListener listener;

    /// <summary>
    /// Called with the screen name and true when a story begins, and with false when it ends; null
    /// means no listener.
    /// </summary>
    public static Action<string, bool> cold;
    /// <summary>
    /// Saved at OnBegin so that OnFinished can give the top bar its focus back and show the
    /// switcher buttons again.
    /// </summary>
    private bool isUITopVisible;
    private bool isSwitcherEnable;
    private UIWidget lastPoint;
    private UIWidget curPoint;
    private WaitUIInit waitUI;

    void Awake()
    {
        instance = this;
        isEnable = false;
        listener = new BtnListener();
        // The "Panel" child must exist; AutoAdjustDepth raises its UIPanel depth above the guided
        // screen.
        group = transform.FindChild("Panel").gameObject;
        panel = group.GetComponent<UIPanel>();
        pool.Init();
        hole = maskEffect.gameObject;
    }

    public bool Enter(UIBase ui)
    {
        // The type name is the key StoryManager matches, and it also becomes the screen OnBegin
        // locks unless newUI is given, so Enter must run before OnBegin. Returns whether
        // StoryManager found a match.
        uiName = ui.GetType().Name;
        bool isFind = StoryManager.NoticeUIShow(uiName);
        GiftBagPopManager.NoticeUIShow(uiName);
        return isFind;
    }
    public bool Leave(UIBase ui)
    {
        uiName = ui.GetType().Name;
        bool isFind = StoryManager.NoticeUIClose(uiName);
        GiftBagPopManager.NoticeUIClose(uiName);
        return isFind;
    }
    public void EnableUI(bool value)
    {
        UIFocus.instance.On(current, value);
    }
    /// <summary>
    /// Advances from the current step. The button hook is removed first so a second click on the
    /// same button cannot report the step twice. Then the mask hole is hidden, the pool is cleared
    /// if the step asks for it, and the step is reported now or after cur.sleepTime seconds. With
    /// cur null nothing is reported.
    /// </summary>
    private void NextHint()
    {
        if (listener.isBtn)
        {
            listener.Disorder();
        }
        hole.SetActive(false);
        if (cur != null)
        {
            if (cur.clickHide)
            {
                Hide();
            }
            if (cur.sleepTime <= 0)
            {
                OnReponse();
            }
            else
            {
                vp_Timer.In(cur.sleepTime, OnReponse);
            }
        }
    }
    /// <summary>
    /// Reports the current step as done to StoryManager. For story 6021 whose first tip is 2036, it
    /// also moves the car switcher right once.
    /// </summary>
    private void OnReponse()
    {
        if (cur != null)
        {
            StoryManager.FinishAction(cur.storyId, cur.actionIndex);
            if (cur != null && cur.storyId == 6021 && cur.m_StoryAction != null && cur.m_StoryAction.UITip != null
                && cur.m_StoryAction.UITip[0] == 2036)
            {
                CarSwitch.instance.ToRightOnce();
            }
        }
    }

    /// <summary>
    /// Starts only if no story is active; a second call while enabled is ignored, so OnFinished
    /// must run first. It saves the top bar and switcher state for later restoring, puts the guide
    /// panel above the screen named by uiName, and locks that screen through EnableUI(false).
    /// </summary>
    public void OnBegin(int beginStoryID, int beginActionIndex = 0, string newUI = "")
    {
        if (!isEnable)
        {
            whichStory = beginStoryID;
            isEnable = true;
            group.SetActive(true);
            isUITopVisible = UIChange.top.InShowing();
            if (isUITopVisible)
            {
                UIFocus.instance.On(UIChange.top, false);
            }
            isSwitcherEnable = CarSwitch.instance.btnLayout.isVisible;
            // Action indexes 2036 and 2037 force the switcher buttons visible; any other index
            // hides them if they were showing.
            if (beginActionIndex == 2036 || beginActionIndex == 2037)
            {
                CarSwitch.instance.btnLayout.isVisible = true;
            }
            else if (isSwitcherEnable)
            {
                CarSwitch.instance.btnLayout.isVisible = false;
            }

            if (!string.IsNullOrEmpty(newUI))
            {
                uiName = newUI;
            }
            current = UIManager.GetUIObject(uiName);
            AutoAdjustDepth(current);
            curTrans = current.transform;
            waitClick = false;
            if (cold != null)
                cold(uiName, true);
            EnableUI(false);
        }
    }

    /// <summary>
    /// Puts the guide panel one above the deepest panel under the given screen, inactive panels
    /// included. Example: child depths 3 and 7 give 8. With no child panels the array is empty and
    /// the result is 2, since max starts at 1.
    /// </summary>
    private void AutoAdjustDepth(UIBase value)
    {
        int max = 1;
        var cs = value.GetComponentsInChildren<UIPanel>(true);
        if (cs != null)
        {
            for (int i = 0; i < cs.Length; i++)
            {
                max = Mathf.Max(max, cs[i].depth);
            }
            max += 1;
        }
        panel.depth = max;
    }

    public void OnShow(ActUI data)
    {
        if (!isEnable)
            return;
        
        cur = data;
        int uiID = data.UIId;
        StoryUI uiRow = CsvTable<StoryUI>.GetRow(uiID);

        string path = uiRow.UIPath;
        // A path without '/' names no widget, so the step is skipped by advancing straight away.
        bool isWidget = path.Contains('/');
        if (!isWidget)
        {
            Debug.LogError("不是控件");
            NextHint();
            return;
        }

        string uiPath, widgetPath;
        // Splits the path into the screen path and the widget path inside that screen.
        UIGlobal.SpiltWidgetPath(path, out uiPath, out widgetPath);
        UIBase desUI = UIManager.GetUIObject(uiPath);
        bool isTop = desUI as UITop != null;
        // Only the locked screen or the top bar may be pointed at. Any other screen logs an error
        // and skips the step.
        if (!isTop && desUI != current)
        {
            Debug.LogError(string.Format("Error:指向的界面:{0}，当前界面:{1}", desUI.name, current.name));
            NextHint();
            return;
        }

        Transform parent;
        if (isTop)
        {
            parent = UIChange.top.transform;
            // For top bar widgets the guide panel must sit above the top bar's panels instead.
            AutoAdjustDepth(UIChange.top);
        }
        else
        {
            parent = curTrans;
        }

        UIWidget widget = parent.FindChildWidget<UIWidget>(widgetPath);
        if (widget != null)
        {
            OnPointWidget(widget);
        }
        else
        {
            // The widget does not exist yet, so it is polled for. Both callbacks compare against
            // the captured step, so a result that arrives after the step changed or the guide
            // ended is dropped. When uiRow.PreloadWidget is not empty, that second widget must
            // also exist first.
            ActUI owner = data;
            waitUI = new WaitUIInit(
                parent,
                widgetPath,
                w => { if (isEnable && cur == owner) OnPointWidget(w); },
                () => { if (isEnable && cur == owner) NextHint(); },
                uiRow.PreloadWidget);
        }
    }

    private void OnPointWidget(UIWidget value)
    {
        curPoint = value;
        // With the focus effect, a masked hole is drawn over the widget. Without it,
        // EnableUI(true) unlocks the screen so the whole screen takes input.
        if (cur.isFocusEffectVisible)
        {
            // The mask is rebuilt only when the pointed widget differs from lastPoint. Its size is
            // the larger side: a 200 by 80 widget gives 200.
            if (lastPoint == null || lastPoint != curPoint)
            {
                var center = UIGlobal.GetWidgetCenter(curPoint);
                Debug.Log("holeCenter=" + center);
                int border = Mathf.Max(curPoint.width, curPoint.height);
                maskEffect.Show(center, border);
            }
        }
        else
            EnableUI(true);
        hole.SetActive(cur.isFocusEffectVisible);
        if (cur.clickHide)
        {
            Hide();
        }

        Vector3 center2 = UIGlobal.GetWidgetCenter(curPoint);

        // An arrow is always shown; a tip is added only when the step has a non-empty message.
        arrow = pool.arrows.Generate(true);
        arrow.Set(center2, cur);

        bool exist = !string.IsNullOrEmpty(cur.msg);
        if (exist)
        {
            tip = pool.tips.Generate(true);
            tip.Set(center2, cur);
        }
        // Only an active widget is checked for a button. An inactive widget, one with neither
        // UIButton nor UIEventListener, or a step with isClickEnable off falls back to waiting for
        // any left click.
        bool isEnabled = curPoint.cachedGameObject.activeSelf;
        bool isButton = false;
        if (isEnabled)
        {
            listener.CheckBtn(curPoint, out isButton);
        }
        if (isButton && cur.isClickEnable)
        {
            listener.Order(NextHint);
        }
        else
        {
            waitClick = true;
        }
    }

    /// <summary>
    /// True only while the given id is the running story.
    /// </summary>
    public bool IsFinished(int endStoryID)
    {
        return this.whichStory == endStoryID;
    }

    /// <summary>
    /// The reset runs only when the id matches the running story. The top bar focus is restored
    /// whenever the top bar was visible at OnBegin, even if the id does not match.
    /// </summary>
    public void OnFinished(int endStoryID)
    {
        if (this.whichStory == endStoryID)
        {
            Hide();
            group.SetActive(false);
            isEnable = false;
            whichStory = -1;
            curTrans = null;
            waitClick = false;
            EnableUI(true);
            hole.SetActive(false);
            if (cold != null)
                cold(uiName, false);
            if (isSwitcherEnable)
            {
                isSwitcherEnable = false;
                CarSwitch.instance.btnLayout.isVisible = true;
            }
            cur = null;
        }

        if (isUITopVisible)
        {
            UIFocus.instance.On(UIChange.top, true);
        }
    }

    public void Hide()
    {
        pool.Clear();
    }

    /// <summary>
    /// whichStory is 0 before any start and -1 after finishing, so this does nothing unless a story
    /// is running.
    /// </summary>
    public void StopCurrent()
    {
        if (whichStory > 0)
        {
            OnFinished(whichStory);
        }
    }

    /// <summary>
    /// waitClick is cleared before NextHint, so one press advances exactly one step.
    /// </summary>
    void LateUpdate()
    {
        if (isEnable && waitClick && Input.GetMouseButtonDown(0))
        {
            waitClick = false;
            NextHint();
        }
    }

    /// <summary>
    /// Paths are relative to the locked screen and found with Transform.FindChild; missing paths
    /// are skipped. It needs a running story, because curTrans is set in OnBegin and cleared in
    /// OnFinished.
    /// </summary>
    public void HideWidgets(List<string> paths)
    {
        int count = paths.Count;
        for (int i = 0; i < count; i++)
        {
            UnityEngine.Transform widget = curTrans.FindChild(paths[i]);
            if (widget != null)
            {
                widget.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Uses the same lookup as HideWidgets and turns on the UIButton of each found object, skipping
    /// objects without one.
    /// </summary>
    public void SetEnableBtns(List<string> paths)
    {
        int count = paths.Count;
        for (int i = 0; i < count; i++)
        {
            UnityEngine.Transform widget = curTrans.FindChild(paths[i]);
            if (widget != null)
            {
                UIButton btn = widget.GetComponent<UIButton>();
                if (btn != null)
                {
                    btn.enabled = true;
                }
            }
        }
    }

    public bool isIn(string uiName)
    {
        return this.uiName == uiName;
    }

    /// <summary>
    /// Hooks the pointed widget's click to the step's advance callback. CheckBtn must run before
    /// Order, which uses the collider and button it cached, and Disorder removes whatever Order
    /// added.
    /// </summary>
    public class BtnListener
    {
        public UIButton button;
        public UIEventListener listener;
        public bool isBtn { get; private set; }
        private Collider col;
        private EventDelegate.Callback bindAction;

        /// <summary>
        /// UIButton is preferred, and UIEventListener is looked up only when there is no UIButton,
        /// so at most one of the two is set.
        /// </summary>
        public void CheckBtn(UIWidget widget, out bool isBtn)
        {
            button = null;
            listener = null;
            isBtn = false;
            button = widget.GetComponent<UIButton>();
            isBtn = button != null;
            if (!isBtn)
            {
                listener = widget.GetComponent<UIEventListener>();
                isBtn = listener != null;
            }
            col = widget.collider;
            this.isBtn = isBtn;
        }

        public void Order(EventDelegate.Callback nextHint)
        {
            bindAction = nextHint;
            // The collider is switched on so the widget can receive the click.
            col.enabled = true;
            if (button != null)
            {
                button.isEnabled = false;
                button.isEnabled = true;
                EventDelegate.Add(button.onClick, bindAction);
            }
            if (listener != null)
            {
                listener.onPress += OnPress_Listened;
            }
        }

        /// <summary>
        /// onPress fires with true on press and false on release. Only the press calls the
        /// callback, so one click advances once.
        /// </summary>
        private void OnPress_Listened(GameObject obj, bool value)
        {
            if (value && bindAction != null)
            {
                bindAction();
            }
        }

        public void Disorder()
        {
            if (button != null)
            {
                EventDelegate.Remove(button.onClick, bindAction);
            }
            if (listener != null)
            {
                listener.onPress -= OnPress_Listened;
            }
            bindAction = null;
        }

        public void JustClickedOnce()
        {
            col.enabled = false;
            if (button != null)
                button.isEnabled = false;
        }
    }

    /// <summary>
    /// Polls every updateInterval seconds (0.2 by default) for a widget path under ui, and for the
    /// required path too when one is given. It then calls continueTutorial with the found widget,
    /// or jump if the widget is still missing when the 5 second budget runs out. Polling starts in
    /// the constructor.
    /// </summary>
    public class WaitUIInit
    {
        public string wpath { get; private set; }
        private Task task;
        private Transform ui;
        private float time;
        private static float TimeOut = 5f;
        private bool isRequired;
        private string requiredWPath;

        public UIWidget pointWidget;
        private Action<UIWidget> conti;
        private Action next;

        public WaitUIInit(Transform ui, string widgetPath, Action<UIWidget> continueTutorial,
            Action jump, string requiredWidgetPath = "",
            float updateInterval = 0.2f)
        {
            this.ui = ui;
            wpath = widgetPath;
            task = new Task(Update(updateInterval), true);
            time = TimeOut;
            isRequired = !string.IsNullOrEmpty(requiredWidgetPath);
            if (isRequired)
            {
                requiredWPath = requiredWidgetPath;
            }
            conti = continueTutorial;
            next = jump;
        }

        private IEnumerator Update(float interval)
        {
            while (true)
            {
                // time is reduced before the checks, so with the defaults the budget lasts about
                // 25 polls. Once found, pointWidget is kept and not searched for again.
                time -= interval;
                if (pointWidget == null)
                {
                    pointWidget = ui.FindChildWidget<UIWidget>(wpath);
                }
                if (isRequired)
                {
                    UIWidget required = ui.FindChildWidget<UIWidget>(requiredWPath);
                    if(required != null && pointWidget != null)
                    {
                        Stop();
                    }
                }
                else if(pointWidget != null)
                {
                    Stop();
                }
                if(time <= 0f)
                {
                    Stop();
                }
                yield return new WaitForSeconds(interval);
            }
        }

        /// <summary>
        /// When a required widget was given, the screen holding ui is locked through UIFocus before
        /// continuing. pointWidget is cleared afterwards.
        /// </summary>
        public void Stop()
        {
            task.Stop();
            task = null;
            if (pointWidget != null)
            {
                if (isRequired)
                {
                    UIFocus.instance.On(ui.GetComponent<UIBase>(), false, true);
                }
                conti(pointWidget);
            }
            else
            {
                next();
            }
            pointWidget = null;
        }
    }
}
