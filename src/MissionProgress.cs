/*
 * Plays a one-shot pop-up animation for a mission progress widget. BeginDisappear places the
 * widget, enlarges it and activates it. Update then advances a three-phase step machine each frame
 * until Clear hides the widget again. The phases share one factor that runs from 0 to 1 in each
 * phase and is reset between phases. Because the object is inactive while idle, no phase advances
 * until BeginDisappear is called.
 */
using UnityEngine;

/// <summary>
/// 任务进度
/// </summary>
public class MissionProgress : MonoBehaviour
{
    public UILabel introLabel;
    public UILabel progressLabel;
    public UISprite img;

    UISprite back;
    Transform trans;

    public float upPx = 300;
    public float scaleDuration = 0.3f;
    public float moveDuration = 2f;
    public float stayDuration = 1f;

    Vector3 srcPos;
    /// <summary>
    /// Starting scale for ScaleIn; with scaleDuration 0.3, the widget shrinks from 1.2 to 1 over
    /// 0.3 s.
    /// </summary>
    static float SrcScale = 1.2f;
    float factor;
    MPAnimStep step;

    public bool isVisible
    {
        set { gameObject.SetActive(value); }
    }

    /// <summary>
    /// 当物体被加载的时候
    /// </summary>
    void Awake()
    {
        back = GetComponent<UISprite>();
        trans = transform;
    }

    /// <summary>
    /// 当开始消失的时候
    /// </summary>
    /// <param name="srcLocalPos">开始的坐标</param>
    public void BeginDisappear(Vector3 srcLocalPos)
    {
        srcPos = srcLocalPos;
        trans.localPosition = srcLocalPos;
        step = MPAnimStep.ScaleIn;
        trans.localScale = SrcScale * Vector3.one;
        this.isVisible = true;
    }

    /// <summary>
    /// 随着任务时间的推移 界面效果消失的过程
    /// </summary>
    public void UpdateStep()
    {
        switch (step)
        {
            case MPAnimStep.ScaleIn:

                factor += Time.deltaTime / scaleDuration;
                // Mathf.Lerp clamps factor at 1, so an overshooting last frame still lands exactly
                // on scale 1.
                trans.localScale = Vector3.one * Mathf.Lerp(SrcScale, 1, factor);
                if (factor >= 1)
                {
                    factor = 0;
                    step = MPAnimStep.Stay;
                }
                break;
            case MPAnimStep.Stay:
                factor += Time.deltaTime / stayDuration;
                if (factor >= 1)
                {
                    step = MPAnimStep.Disappear;
                    factor = 0;
                }
                break;
            case MPAnimStep.Disappear:
                factor += Time.deltaTime / moveDuration;
                // With moveDuration 2 and upPx 300, the widget is half faded and 150 px above
                // srcPos after 1 s.
                back.alpha = 1 - factor;
                trans.localPosition = srcPos + Vector3.up * upPx * factor;
                if (factor >= 1)
                {
                    Clear();
                }
                break;
        }
    }

    /// <summary>
    /// 清空方法
    /// </summary>
    public void Clear()
    {
        // Only a running animation is reset, so clearing an idle widget leaves its active state
        // alone.
        if (step != MPAnimStep.None)
        {
            isVisible = false;
            step = MPAnimStep.None;
            factor = 0;
            back.alpha = 1;
        }
    }

    /// <summary>
    /// 任务时间进度UI每帧被调用一次
    /// </summary>
    void Update()
    {
        UpdateStep();
    }
}
