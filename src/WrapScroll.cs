/*
 * Auto-scrolls a vertical NGUI UIWrapContent list of activity cards inside a UIScrollView. When
 * clock.isDone reports the duration, Update springs the panel one itemSize further. Any clip
 * movement clears the clock, and a finished drag snaps the child nearest the clip centre into
 * place. Removing a card hides it, drops it from the wrap, resets the panel to the top and sizes
 * the back widget to at most MaxAtScreen items. Scrolling turns off once the child count falls to
 * disableCount.
 */
using UnityEngine;

public class WrapScroll : MonoBehaviour
{
    public UIWidget back;
    #region Param
    /// <summary>
    /// 屏幕中最大活动数
    /// </summary>
    public int MaxAtScreen = 2;
    /// <summary>
    /// 倒计时
    /// </summary>
    public float duration = 3f;
    /// <summary>
    /// 当达到或小于这个数时关闭滑动功能
    /// </summary>
    public int disableCount = 1;
    #endregion

    private UIScrollView scroll;
    private UIPanel panel;
    public UIWrapContent wrap;
    private SpringPanel sp;
    private int cur;//当前
    private bool isEnable = true; //使用滚动功能免开关
    public Clock clock;

    #region Remove
    private bool isDel;
    /// <summary>
    /// 等待删除的活动
    /// </summary>
    private BetterList<ActivityBase> removes;
    #endregion

    void Awake()
    {
        if (wrap == null)
        {
            wrap = GetComponent<UIWrapContent>();
        }

        clock = new Clock();
        scroll = NGUITools.FindInParents<UIScrollView>(gameObject);
        panel = scroll.panel;
        // The clock is cleared whenever the panel clip moves, whether from a drag or from the
        // spring.
        panel.onClipMove += (p) =>
        {
            clock.Clear();
        };
        scroll.onDragFinished += OnDragFinished;
        sp = panel.GetComponent<SpringPanel>();
        sp.onFinished += delegate
        {
            #region 移除活动处理
            // Queued removals run only while isDel is set; afterwards the queue is emptied and
            // CheckEnable decides whether scrolling stays on.
            if (isDel)
            {
                isDel = false;

                for (int i = 0; i < removes.size; i++)
                {
                    RemoveActivity(removes[i]);
                }

                removes.Clear();
                CheckEnable();
            }
            #endregion
        };
    }

    /// <summary>
    /// 检查是否达到开启滑动功能额个数
    /// </summary>
    void CheckEnable()
    {
        // Example: with disableCount 1, one child turns scrolling and auto-advance off, and two
        // children turn them on.
        bool value = wrap.mChildren.size > disableCount;
        isEnable = value;
        scroll.enabled = value;
    }


    /// <summary>
    /// 拖拽结束捕捉
    /// </summary>
    void OnDragFinished()
    {
        // Ignored while a spring is already moving the panel.
        if (sp.enabled) return;

        int cur = 0;
        // Starting at itemSize means only a child within one item of the clip centre can be
        // chosen; if none qualifies, index 0 is used.
        float shortest = wrap.itemSize;
        //检查拖动结束时刻哪个物体停留在中心位置，找出离中心最近的物体
        for (int i = 0; i < wrap.mChildren.size; i++)
        {
            Vector3 localPos = wrap.mChildren[i].localPosition;
            float dist = localPos.y;
            //活动中心位置的y值
            dist -= panel.clipOffset.y;
            dist = Mathf.Abs(dist);

            if (dist < shortest)
            {
                shortest = dist;
                cur = i;
            }
        }

        float curPosY = wrap.mChildren[cur].localPosition.y;//子物体位置y值
        float panelOffsetY = curPosY - panel.clipOffset.y;//子物体位置y值 - 活动中心位置的y值

        Vector3 panelPos = panel.transform.localPosition;//panel的位置
        // Example: a child at y 120 with the clip centre at 100 moves the panel 20 down, centring
        // that child.
        Vector3 target = panelPos - panelOffsetY * Vector3.up;

        bool isEqual = this.cur == cur;
        if (!isEqual)
        {
            this.cur = cur;
        }

        sp.target = target;
        sp.enabled = true;
    }

    void Update()
    {
        if (isEnable)//活动item大于可滑动时开启自动滑动功能
        {
            if (clock.isDone(ref duration))
            {
                int height = wrap.itemSize;
                Vector3 pos = panel.transform.localPosition;
                // Truncating and adding 1 gives the next multiple of height. Example: height 200
                // and y 350 give 400, while y -350 gives 0.
                int value = (int)(pos.y / height) + 1;
                pos.y = value * height;
                sp.target = pos;
                sp.enabled = true;
            }
        }
    }

    /// <summary>
    /// 中午界面切换会导致位置错误
    /// </summary>
    void OnDisable()
    {
        ///校正位置
        Vector3 pos = panel.transform.localPosition;
        // Position and clip offset are reset together so the panel lines up with the top item
        // again; RemoveActivity also calls this.
        pos.y = 0;
        panel.transform.localPosition = pos;
        panel.clipOffset = Vector2.zero;
    }

    /// <summary>
    /// 删除自定义活动
    /// </summary>
    /// <param name="a"></param>
    public void Delete(ActivityBase a)
    {
        if (removes == null)
        {
            removes = new BetterList<ActivityBase>();
        }

        removes.Add(a);

        // Removal happens immediately here, and the entry is also queued in removes.
        isDel = false;
        RemoveActivity(a);
    }

    private void RemoveActivity(ActivityBase a)
    {
        GameObject ins = a.instance;
        ins.SetActive(false);
        OnDisable();
        wrap.Remove(ins);
        ModifyClipRegion();
    }

    /// <summary>
    /// 改变裁减范围
    /// </summary>
    private void ModifyClipRegion()
    {
        int count = wrap.mChildren.size;
        // Example: MaxAtScreen 2 and itemSize 200 give a back height of 400 for 3 children and 200
        // for 1.
        count = count >= MaxAtScreen ? MaxAtScreen : count;
        back.height = count * wrap.itemSize;
        CheckEnable();
    }
}
