/*
 * Shows a girl's head, a horn and one line of text as a short popup, driven by a state field
 * polled each frame. Say stores the text and moves from None to HeadIn, but only while idle.
 * Update then shows the group and restarts the horn tween, whose completion plays msgEffect and
 * sets MsgIn. The effect's finished handler, hooked up in OnLoad, hides the group and returns the
 * state to None. SetLayout must run before the first message so the tween exists, and it mirrors
 * the layout for right- or left-hand mode. Reset aborts a popup at any stage.
 */
using Holoville.HOTween;
using UnityEngine;

/// <summary>
/// 女郎怼
/// </summary>
public class GirlVoicePop : MonoBehaviour
{
    public UITexture headTexture;
    public GameObject group;
    public UILabel msg;

    public ExtendEffect msgEffect;

    //喇叭弹出动画参数
    private float hornWidth;
    /// <summary>
    /// hornTrans also works as a flag: SetLayout builds the tween only while it is null, so later
    /// calls only reposition.
    /// </summary>
    private Transform hornTrans;
    private Tweener hornTween;
    public AnimParas hornPopParas;

    //文字弹出动画参数 
    private float eplased;
    public Vector2 msgRelative = new Vector2(200f, 0f);//文本相对与HornAnchor的位置
                                                       //特效飘向总结 
    public Vector3 effectDesRelative = new Vector3(0f, 80f, 0f);

    //不可用 隐藏 喇叭展示  文字弹出  文字可用

    private VoicePopState state = VoicePopState.None;

    #region 设置

    public void SetLayout(HandChange hc)
    {
        if (hornTrans == null)
        {
            this.hornTrans = ToolDispose.GetChild(group.transform, "Horn");

            //计算宽度
            hornWidth = hornTrans.GetComponent<UISprite>().width;

            //喇叭ZOOM效果
            hornTrans.localScale = Vector3.one * 0.9f;
            // HOTween.From animates from scale 1.1 toward the current 0.9, with two Yoyo loops.
            // AutoKill(false) keeps the tweener alive so every message can Restart it.
            hornTween = HOTween.From(hornTrans, hornPopParas.duration, new TweenParms()
                .Prop("localScale", Vector3.one * 1.1f)
                .AutoKill(false)
                .Loops(2, LoopType.Yoyo)
                .Ease(hornPopParas.ease)
                .OnComplete(() =>
                {
                    //特效触发--说话！
                    msgEffect.Play();
                    state = VoicePopState.MsgIn;
                })
                );
            //暂停
            hornTween.Pause();
        }
        OperateMode mode = HandChange.mode;//操作模式

        bool isR = mode == OperateMode.RightHand;
        // direct is +1 for right-hand mode and -1 otherwise; it flips the group on x and mirrors
        // every horizontal offset below.
        float direct = isR ? 1 : -1;

        // Right-hand mode puts the group at the left anchor, and the other mode puts it at the
        // right anchor.
        Transform t = this.group.transform;

        //设置模型本身的方向
        Vector3 localScale = t.localScale;
        localScale.x = direct;
        t.localScale = localScale;

        //喇叭
        t.localPosition = isR ? hc.anchorL.localPosition : hc.anchorR.localPosition;//喇叭根据用户情况 调整位置
        Vector3 trasPos = t.localPosition;
        //文本位置 
        msg.pivot = isR ? UIWidget.Pivot.Left : UIWidget.Pivot.Right;//左右手适配不同的轴点
        // Example: with the default msgRelative of (200, 0), a group at x = 50 puts the text at x
        // = 250 in right-hand mode and at x = -150 otherwise.
        trasPos.x += direct * msgRelative.x;//文本根据用户情况 调整位置
        trasPos.y += msgRelative.y;
        msg.transform.localPosition = trasPos;

        //特效根据用户 自动调整位置（左右手情况）
        msgEffect.srcPos = trasPos;

        //特效终点也要进行位移
        effectDesRelative.x = Mathf.Abs(effectDesRelative.x) * direct;
        // The Abs step gives effectDesRelative.x its sign from direct on every call instead of
        // flipping it each time. For example, 20 becomes -20 for left hand and 20 again for right
        // hand.
        Vector3 desPos = trasPos + effectDesRelative;
        msgEffect.desPos = desPos;
    }

    #endregion


    public void OnLoad()
    {
        // Each call adds another handler. This handler is the only place where a finished effect
        // returns the popup to idle.
        msgEffect.finished += () =>
       {
           //回复！
           state = VoicePopState.None;
           //隐藏--重置
           SetGirlVisible(false);
       };
    }



    public void Say(string content)
    {
        // A message that arrives while a popup is running is dropped, not queued.
        if (state == VoicePopState.None)//空闲的时候
        {
            msg.text = content;
            state = VoicePopState.HeadIn;
        }
    }
    private void SetGirlVisible(bool value)
    {
        group.SetActive(value);
    }


    void Update()
    {
        UpdateState();
    }

    //状态更新
    private void UpdateState()
    {
        switch (state)
        {
            // HeadIn lasts a single frame and moves straight on to HornPop. Later states change
            // only through the tween and effect callbacks.
            case VoicePopState.HeadIn://触发头像弹出
                //等待输出语音 -> 开始播放
                state = VoicePopState.HornPop;
                //显示Girl
                SetGirlVisible(true);
                //播放动画
                hornTween.loops = 2;
                // loops is set back to 2 before every Restart, so each message gets the same
                // pulse.
                hornTween.Restart();

                break;
            case VoicePopState.HornPop://Zoom喇叭
                break;
            case VoicePopState.WordIn://文字渐变弹出
                break;
            case VoicePopState.MsgIn://触发描边
                break;
            case VoicePopState.MsgValid:
                break;
            case VoicePopState.None:
                break;
        }
    }

    /// <summary>
    /// The Conditional attribute removes calls to this method from builds that lack UNITY_EDITOR.
    /// </summary>
    [System.Diagnostics.Conditional("UNITY_EDITOR")]

    private void TestSay()
    {
        if (Input.GetKeyDown(KeyCode.G))
        {
            Say("你已经被我们包围，缴械投降吧!");
        }
    }

    public void Reset()
    {
        if (state != VoicePopState.None)
        {
            SetGirlVisible(false);
            msgEffect.Hide();
            // The horn is rewound to its start only while its tween is still running.
            if (HOTween.IsTweening(hornTween.id))
            {
                hornTween.GoTo(0f);
            }
            state = VoicePopState.None;
        }
    }

    /// <summary>
    /// Replaces the head picture with the Head entry of the UnlockGirl row, loaded from the
    /// Resources folder UnlockGirl. The old texture is released before the new one loads.
    /// </summary>
    internal void LoadGirl(int id)
    {
        if (headTexture != null)
        {
            Texture oldTexture = headTexture.mainTexture;    //获取旧的Texture2D
            headTexture.mainTexture = null;              //清除Image中Sprite的对Texture2D的引用
            // The old head texture is unloaded right away, so it must not be shared with any
            // other widget.
            Resources.UnloadAsset(oldTexture);    //卸载旧的Texture2D
        }
        //替换头像 
        UnlockGirl head = CsvTable<UnlockGirl>.GetRow(id);
        // Resources.Load returns null for a missing path, which leaves the head blank.
        headTexture.mainTexture = Resources.Load("UnlockGirl/" + head.Head) as Texture2D;
    }
}
