/*
 * Plays the fusion sequence for the UIPJRongHe panel. Play is ignored while a run is in progress;
 * otherwise it creates the particle players on first use, locks focus on the parts window, bursts
 * each slot in turn while clearing it, and after readyTime calls OnBegin. OnBegin performs the
 * fusion, plays the result burst and reveals the resulting part halfway through it; on failure it
 * also schedules the fade-out tween and the refund popup. OnEnd restores focus and allows the next
 * Play. Choosing a part on the panel hides any result still displayed.
 */
using System.Collections;
using Holoville.HOTween;
using UnityEngine;

public class RongHeEffect : MonoBehaviour
{
    public GameObject boomPrefab;
    public GameObject resultBoomPrefab;
    public float boomInterval = 0.2f;
    private ParticlePlayer[] booms;
    private ParticlePlayer resultBoom;
    [HideInInspector]
    public UIPJRongHe rongHe;
    private UIPJWindow window;
    private int pjID;
    public UISprite imgResultPJ;
    public float readyTime = 1f;
    public float rongHeTime = 1f;
    public float beforeFailTime = 0.2f;
    public float failAnimTime = 1f;
    bool isPlaying;
    private bool isSuccess;
    public UILabel lbName;
    public PJPropertyPresent propertiesPresent;
    public RongHeStatus status;

    void Awake()
    {
        if (rongHe == null)
            rongHe = gameObject.GetComponent<UIPJRongHe>();

        // Subscribed once in Awake, so rongHe must be assigned by then or found on the same
        // object.
        rongHe.choosedAny += rongHe_choosedAny;
    }

    void Start()
    {
        status.Init();
        // Reuses OnDisable to start with an empty name label, hidden status and hidden properties.
        OnDisable();
    }
    private void rongHe_choosedAny()
    {
        if (imgResultPJ.cachedGameObject.activeSelf)
        {
            imgResultPJ.cachedGameObject.SetActive(false);
            propertiesPresent.OnDisable();
        }
        status.HintFor(rongHe.ChooseColor);
        lbName.text = string.Empty;
    }
    /// <summary>
    /// 实例化缓存效果部分。
    /// </summary>
    private void Cached()
    {
        // resultBoom doubles as the marker that caching has run; booms gets one player per slot at
        // that moment.
        if (resultBoom == null)
        {
            int len = rongHe.slots.Count;
            booms = new ParticlePlayer[len];

            for (int i = 0; i < len; ++i)
            {
                GameObject parent = rongHe.slots[i].icon.transform.parent.gameObject;
                GameObject boom = NGUITools.AddChild(parent, boomPrefab);
                booms[i] = boom.GetComponent<ParticlePlayer>();
            }
            GameObject resultParent = imgResultPJ.cachedTransform.parent.gameObject;
            resultBoom = NGUITools.AddChild(resultParent, resultBoomPrefab).GetComponent<ParticlePlayer>();
            window = UIManager.GetUI<UIPJWindow>();
        }
    }
    /// <summary>
    /// 开始执行效果。
    /// </summary>
    public void Play()
    {
        if (!isPlaying)
        {
            Cached();
            status.isVisible = false;
            isPlaying = true;
            //天剑是屏蔽背包作用处:
            UIFocus.instance.On(window);
            for (int i = 0; i < booms.Length; ++i)
            {
                int boomID = i;
                // Slot i bursts after i * boomInterval, e.g. at 0, 0.2, 0.4 and 0.6 seconds for
                // four slots with an interval of 0.2.
                StartCoroutine(OnSlotBoom(boomID));
            }
            //准备->计算->融合后备->结果显示。
            vp_Timer.In(readyTime, OnBegin);
        }
    }

    void OnBegin()
    {
        isSuccess = rongHe.RongHeNow(out pjID);
        resultBoom.Play(true);
        //主要说融合效果部分时长占有部分：
        vp_Timer.In(resultBoom.duration / 2, ShowTargetPJ);
        float delay;
        // Failure timeline with a burst duration of 1, beforeFailTime 0.2 and failAnimTime 1:
        // fade-out at 1.2, refund popup at 2.2, OnEnd at 2.7; on success OnEnd comes at rongHeTime
        // + 0.5.
        if (isSuccess)
        {
            delay = rongHeTime;
        }
        else
        {
            delay = resultBoom.duration + failAnimTime + beforeFailTime;
            vp_Timer.In(resultBoom.duration + beforeFailTime, BubbleOut);
            vp_Timer.In(delay, PopupReturnMoney);
        }

        vp_Timer.In(delay + 0.5f, OnEnd);
    }
    void OnEnd()
    {
        UIFocus.instance.On(window, true);
        isPlaying = false;
    }

    void BubbleOut()
    {
        // Grows the result image by 20% while fading it to zero alpha over failAnimTime.
        int w = (int)(imgResultPJ.width * 1.2f);
        int h = (int)(imgResultPJ.height * 1.2f);
        HOTween.To(imgResultPJ, failAnimTime,
            new TweenParms()
            .Prop("width", w)
            .Prop("height", h)
            .Prop("alpha", 0)
            .Ease(EaseType.EaseInOutCubic)
            );
    }

    void PopupReturnMoney()
    {
        MoneyType t = (MoneyType)rongHe.curOption.failType;
        int returnID;
        // The refund item row depends only on whether the option's fail type is coin.
        if (t == MoneyType.Coin)
            returnID = 1002000;
        else
            returnID = 1002001;
        Prop money = CsvTable<Prop>.GetRow(returnID);
        string bonus = string.Format("合成失败，\n返还奖励{0}x{1}", money.Name, rongHe.curOption.failBonus);
        var data = CsvTable<PeiJian>.GetRow(pjID);
        UIManager.GetUI<UISinglePopup>().Show(money.ImgID, data.Name, bonus);
    }

    void ShowTargetPJ()
    {
        var data = CsvTable<PeiJian>.GetRow(pjID);
        int imgid = data.ImgID;
        string imgname = CsvTable<Img>.GetRow(imgid).Name;
        // Alpha is reset because a previous failure left the image faded out.
        imgResultPJ.alpha = 1;
        imgResultPJ.spriteName = imgname;
        imgResultPJ.MakePixelPerfect();
        imgResultPJ.cachedGameObject.SetActive(true);
        if (isSuccess)
        {
            status.isVisible = true;
            status.HintSuccess();
            // Success tints the name with the status's next color and lists the new part's
            // properties.
            lbName.color = status.nextColor.value;
            lbName.text = data.Name;
            propertiesPresent.Show(pjID);
        }

    }

    IEnumerator OnSlotBoom(int i)
    {
        yield return new WaitForSeconds(i * boomInterval);
        booms[i].Play(true);
        rongHe.slots[i].Clear();
    }

    public void Clear()
    {
        for (int i = 0; i < booms.Length; ++i)
        {
            booms[i].Destroy();
        }
        resultBoom.Destroy();
    }

    void OnDisable()
    {
        lbName.text = string.Empty;
        status.isVisible = false;
        propertiesPresent.OnDisable();
    }
}
