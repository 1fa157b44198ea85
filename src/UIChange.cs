/*
 * Switches between mutually exclusive screens. RegistUI must run first: it builds the name table
 * from UIs and hooks the top bar's back action. ChangeTo records a target and pushes its name on a
 * stack. Update then runs the fade state machine: it fades the previous screen out with optionOut,
 * hides it, shows the new one and fades it in with optionIn. Back, JumpTo and DirectShow use the
 * same table and stack. The other methods handle the Android back key, loading screens and moving
 * into or out of a race.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using System;

/// <summary>
/// 单纯控制互斥的界面切换
/// </summary>
public class UIChange : MonoBehaviour
{
    /// <summary>
    /// Finished is the idle state; ChangeTo starts a new switch only from it.
    /// </summary>
    public enum changeState
    {
        HidePrev,
        ShowNext,
        Finished
    }
    private static UIChange mInstance;
    private TweenVar fadeIn;
    private TweenVar fadeOut;
    public FadeOption optionIn;
    public FadeOption optionOut;

    public UI[] UIs;

    //界面栈，用于快速跳转到之前界面
    //nullable
    private Stack<string> uiStack;
    /// <summary>
    /// Static and keyed by UI.name. Regist builds it, and every lookup by name throws for an
    /// unknown name.
    /// </summary>
    private static Dictionary<string, UI> dic;

    //nullable
    private UI last;
    private UI cur;
    public UI Cur { get { return cur; } private set { cur = value; } }
    public static UITop top;
    public static UILoadingBase loading;

    /// <summary>
    /// 不管制
    /// </summary>
    public static UIChange instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = GameObject.FindObjectOfType<UIChange>();
            }

            //在资源准备好以后一定不为空
            if (mInstance == null)
            {
                GameObject _instance = AssetManager.LoadRightNow("UIControl", -1).CreateGameObject();
                mInstance = _instance.GetComponent<UIChange>();

                //挂载到root下，还有界面没开始加载
                UIGlobal.AddChild(_instance.transform, GameObject.Find("UI Root").transform);
            }
            return mInstance;
        }
    }

    changeState state;
    /// <summary>
    /// Seconds spent in the current fade phase; reset to 0 when each phase ends.
    /// </summary>
    private float t;
    private float progress;
    private bool isFadingOut;
    private string beforeCarUpgradeOrBuy = string.Empty;

    void Awake()
    {
        fadeIn = CreateFade(optionIn);
        fadeOut = CreateFade(optionOut);
        state = changeState.Finished;
        uiStack = new Stack<string>();
    }

    public static void RegistUI()
    {
        instance.Regist();
        top = UIManager.GetUI<UITop>();  //为了让UITop是静态的，免得过过场和selectMap都要改它，另外GameController也有这个
        top.back += instance.Back;
    }

    void Regist()
    {
        // Dictionary.Add throws on a duplicate name, so each UI entry needs a distinct name. Init
        // runs first so the widget and panel lists exist.
        dic = new Dictionary<string, UI>(UIs.Length);
        for (int i = 0; i < UIs.Length; i++)
        {
            UIs[i].Init();
            dic.Add(UIs[i].name, UIs[i]);
        }
    }

    /// <summary>
    /// With no current screen, the target is shown at once at full alpha. Otherwise the switch
    /// starts only when idle and the name differs; a call during a fade or for the current screen
    /// is dropped and nothing is pushed.
    /// </summary>
    public void ChangeTo(string uiName)
    {
        if (cur == null)
        {
            cur = dic[uiName];
            DirectShow(cur, true);

            uiStack.Push(uiName);
        }
        else if(state == changeState.Finished
            && cur.name != uiName)
        {
            last = cur;
            cur = dic[uiName];

            state = changeState.HidePrev;
            uiStack.Push(uiName);
        }
    }

    private void Back()
    {
        if (state != changeState.Finished)
        {
            return;
        }

        //已经到达界面前面并且界面栈里有不只一个元素
        if (cur.name == uiStack.Peek() && uiStack.Count > 1)
        {
            // Both pops are needed: the first drops the current screen, and the second takes the
            // previous one, which ChangeTo pushes again. Example: stack Main, Garage with Garage
            // current ends as stack Main and a fade to Main.
            uiStack.Pop();

            ChangeTo(uiStack.Pop());
        }
    }

    void Update()
    {
        UpdateState();
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home))
            {
                LoseFocus();
            }
        }
    }

    /// <summary>
    /// Ignored during a guide, during a purchase, or while the start screen shows. In a race it
    /// opens the pause menu; otherwise it exits the game unless a loading screen is showing.
    /// </summary>
    public void LoseFocus()
    {
        if (StoryManager.hasGuide)
        {
            return;
        }
        if(UIStoreBase.inPurchase)
        {
            return;
        }
        UIStart start = UIManager.GetUI<UIStart>(false);
        if (start != null && start.InShowing())
        {
            return;
        }
        UIGame game = UIManager.GetUI<UIGame>();
        if (game.InShowing())
        {
            game.ShowPauseMenu();
        }
        else
        {
            //正在切换界面
            if (loading != null && loading.InShowing())
            {
                return;
            }
            AndroidSDK.ExitGame();
        }
    }

    void Quit()
    {
        // Shuts the SDK down through Main. It then quits the application directly, or, when
        // AndroidSDK.IsYDJD is set, pops the popup out and leaves through the billing exit UI.
        Main.QuitDataEyeSdk();
        //正常
        if (!AndroidSDK.IsYDJD)
        {
            Application.Quit();
        }
        else
        {
            PopupControl.instance.PopOut();
            CmBillingAndroid.Instance.ExitWithUI();
        }
    }

    void UpdateState()
    {
        // Each phase adds the frame time and reads the tween at that time. HidePrev ends only once
        // fadeOut gives 0 or less, and ShowNext once fadeIn gives 1 or more. So optionOut must end
        // at 0 or below and optionIn at 1 or above for a switch to finish, and until then ChangeTo
        // and Back are ignored.
        switch (state)
        {
            //不能直接调隐藏
            case changeState.HidePrev:
                {
                    t += Time.deltaTime;
                    progress = fadeOut.Update(t);
                    last.alpha = progress;
                    if (progress <= 0)
                    {
                        t = 0;
                        last.Hide();
                        // For a screen that was never shown, its parts are only collected by the
                        // Show below, so this alpha reaches nothing; the first ShowNext frame sets
                        // it.
                        cur.alpha = 0;
                        cur.Show();
                        state = changeState.ShowNext;
                    }
                    break;
                }
            case changeState.ShowNext:
                {
                    t += Time.deltaTime;
                    progress = fadeIn.Update(t);
                    cur.alpha = progress;
                    if (progress >= 1)
                    {
                        t = 0;
                        state = changeState.Finished;
                    }
                    break;
                }
        }
    }

    private static TweenVar CreateFade(FadeOption option)
    {
        TweenVar tweenVar = new TweenVar(option.src, option.des, option.duration);
        tweenVar.easeType = option.ease;
        return tweenVar;
    }

    /// <summary>
    /// Hides the current screen instantly, without touching the stack or the fade state.
    /// </summary>
    public void HidePeek()
    {
        if (cur != null)
        {
            DirectShow(cur.name, false);
        }
    }

    public void ShowPeek()
    {
        // Needs a current screen, because cur.name is read directly.
        DirectShow(cur.name,true );
    }


    public void SetGuideUIActive(bool isActive)
    {
         // Relies on these exact hierarchy paths. If one is missing, Find or FindChild returns
         // null and the next call throws.
         GameObject root = GameObject.Find("UI Root/Camera");
             GameObject mydialogueUI = root.transform.FindChild("Dialogue").gameObject;
             mydialogueUI.SetActive(isActive);

        GameObject unRoot = GameObject.Find("UI Root/UIControl(Clone)");
            GameObject mutorial = unRoot.transform.FindChild("Tutorials").gameObject;
            mutorial.SetActive(isActive);
    }

    public static void DirectShow(string uiName, bool isVisible = true)
    {
        // Instant, and bypasses the fade, the state and the stack.
        instance.DirectShow(dic[uiName], isVisible);
    }

    private void DirectShow(UI ui, bool isVisible)
    {
        if (isVisible)
        {
            ui.Show();
        }
        else
        {
            ui.Hide();
        }
        // Alpha is forced to 1 or 0 so a later fade starts from a consistent value.
        ui.alpha = isVisible ? 1 : 0;
    }

    /// <summary>
    /// 由GameController调用
    /// </summary>
    public void LeaveRace()
    {
        SceneManager.LevelScene();
        Camera3DSwitch.instance.ForUI();
        UI3D.instance.Show2DBg(true);
    }

    /// <summary>
    /// 由GameController调用
    /// </summary>
    public void ReadyRace()
    {
        //准备UIGame并转到它
        ShowLoadingFor(UIGame.gt);  //显示加载界面在UIGame上，优先级必然会高，不需要设置depth了

        UI3D.instance.Show2DBg(false);
        HidePeek();

        Camera3DSwitch.instance.ForRace();
    }

    public void ReadyForCgShow()
    {
        UI3D.instance.Show2DBg(false);
        HidePeek();

        Camera3DSwitch.instance.ForRace();
    }

    /// <summary>
    /// 用于外界选择比赛后根据类型选择加载界面
    /// </summary>
    /// <param name="gt"></param>
    public static void ShowLoadingFor(GameType gt, bool isStartUI = false)
    {
        // The chosen screen is stored in loading, which LoseFocus checks. The start-screen flag
        // wins over the game type; normal races use UILoadingGK and every other type uses
        // UILoading.
        if (isStartUI)
        {
            loading = UIManager.GetUI<UIStart>(true);
        }
        else if (gt == GameType.Normal)  //这样只有普通比赛，其它过场比赛也可以使用情节界面，特殊特殊特殊处理啊
        {
            loading = UIManager.GetUI<UILoadingGK>(true);
        }
        else
        {
            loading = UIManager.GetUI<UILoading>(true);
        }
       
        loading.Show();
    }

    /// <summary>
    /// 最原始的跳转，没有考虑交互过程中的栈式界面，直接清空
    /// </summary>
    /// <param name="uiName"></param>
    public void JumpTo(string uiName)
    {
        // Clearing cur makes ChangeTo show the target instantly and push it. After jumping to a
        // screen X the stack is Main, X, so Back leads to Main; jumping to Main leaves just Main.
        if (cur != null)
        {
            cur.Hide();
        }
        cur = null;
        uiStack.Clear();
        if (uiName != "Main"){ uiStack.Push("Main"); }
        ChangeTo(uiName);
    }

    //搜集跳转界面情况
    public void JumpTo(int uiID)
    {
        Dictionary<int, StoryUI> uis = CsvTable<StoryUI>.GetTable();
        StoryUI row = uis[uiID];
        int[] midIDs = row.PWindow;
        // An empty PWindow only logs an error; the jump still goes ahead with the target alone.
        if (midIDs.Length <= 0)
        {
            Debug.LogError("StoryUI表中跳转界面节点没有填写, UIID:"+uiID);
        }
        string uiName;
        bool exist = true;
        PopupBase pop = null;
        uiName = row.UI;
        bool isUI = dic.ContainsKey(uiName);
        // A target that is not a registered screen must have a UIPath and is treated as a popup.
        // Popups are not jumped to, so only the intermediate screens are used.
        if (!isUI)//如果是弹窗
        {
            bool isPopup = !string.IsNullOrEmpty(row.UIPath);
            if (!isPopup) 
                return;
            string upath, wpath;
            UIGlobal.SpiltWidgetPath(row.UIPath, out upath, out wpath);
            pop = UIManager.GetUIObject(upath) as PopupBase;
            if (pop != null)
            {
                Debug.Log("教程回档跳转暂时不支持弹窗");
            }
        }
        //获取途径界面
        BetterList<string> value = new BetterList<string>();
        for (int i = 0, count = midIDs.Length; i < count; i++)
        {
            uiName = uis[midIDs[i]].UI;
            // Any intermediate screen that is not registered aborts the whole jump before anything
            // is hidden.
            exist &= dic.ContainsKey(uiName);
            value.Add(uiName);
            if (!exist )
            {
                value.Clear();
                Debug.LogError("不存在界面：" + uiName);
                return;
            }
        }
        if (isUI)
        {
            value.Add(row.UI);
        }
        if (value.size <= 0)
        {
            return;
        }

        if (cur != null)
        {
            cur.Hide();
        }
        cur = null;
        uiStack.Clear();
        //加入uiStack
        int last = value.size - 1;
        // All names but the last are pushed, then ChangeTo, with cur cleared, shows the last one
        // and pushes it. Example: intermediates Main and Garage with target Shop give the stack
        // Main, Garage, Shop, with Shop shown.
        for (int i = 0; i < value.size - 1; i++)
        {
            uiStack.Push(value[i]);
        }
        //执行跳转，从最后一个点跳过去
        ChangeTo(value[last]);
    }

    public void LoadAys(Action actImmediate, Action actAfter = null)
    {
        FakeLoading.instance.Play(1, actImmediate, actAfter);
    }

    public static List<string> GetUIparts(string uiName)
    {
        // Returns the part names of a registered screen; an unknown name throws.
        return dic[uiName].parts;
    }
}

/// <summary>
/// Feeds the tween: alpha goes from src to des over duration seconds with the ease curve.
/// </summary>
[System.Serializable]
public class FadeOption
{
    public float src;
    public float des;
    public float duration;
    public EaseType ease;
}

public class StackUI
{
}

/// <summary>
/// A named screen made of parts, each loaded by name through UIManager on the first Show or Hide.
/// </summary>
[System.Serializable]
public class UI
{
    public string name;
    public List<string> parts;

    //非空，初始时调用初始化
    private BetterList<UIWidget> widgets;
    private BetterList<UIPanel> panels;

    //有缓存机制
    private UIBase[] logics;

    /// <summary>
    /// Reaches only the widgets and panels that LoadNow collected, so before the first Show or Hide
    /// it changes nothing.
    /// </summary>
    public float alpha
    {
        set
        {
            for (int i = 0; i < widgets.size; i++)
            {
                widgets[i].alpha = value;
            }
            for (int i = 0; i < panels.size; i++)
            {
                panels[i].alpha = value;
            }
        }
    }

    public virtual void Init()
    {
        widgets = new BetterList<UIWidget>();
        panels = new BetterList<UIPanel>();
    }
    
    /// <summary>
    /// Each part uses a UIWidget on its root if it has one, otherwise a UIPanel. A part with
    /// neither still gets Show and Hide but no alpha. A part that fails to load stays null and is
    /// logged. Init must have run, since the lists are created there.
    /// </summary>
    void LoadNow()
    {
        int length = parts.Count;
        logics = new UIBase[length];
        for (int i = 0; i < length; i++)
        {
            logics[i] = UIManager.GetUIObject(parts[i]);
            if (logics[i] == null)
            {
                Debug.LogError(string.Format("{0}的子界面{1}加载不进来", this.name, this.parts[i]));
                continue;
            }
            var p = logics[i].GetComponent<UIWidget>();
            if (p == null)
            {
                UIPanel uiPanel = logics[i].GetComponent<UIPanel>();
                if (uiPanel == null)
                {
                    Debug.LogError(logics[i] + "需要绑定panel或者widget");
                }
                else
                {
                    panels.Add(uiPanel);
                }
            }
            else
            {
                widgets.Add(p);
            }
            
        }
    }

    /// <summary>
    /// Show and Hide call into every part loaded by LoadNow, skipping a part that failed to load there.
    /// </summary>
    public void Show()
    {
        if (logics == null)
        {
            LoadNow();
        }
        for (int i = 0; i < logics.Length; i++)
        {
            if (logics[i] != null)
            {
                logics[i].Show();
            }
        }
    }

    public void Hide()
    {
        if (logics == null)
        {
            LoadNow();
        }
        for (int i = 0; i < logics.Length; i++)
        {
            if (logics[i] != null)
            {
                logics[i].Hide();
            }
        }
    }
}
