/*
 * Shows a single toast message. The scene instance registers itself as the static instance in
 * Awake and clears it in OnDestroy, so Show does nothing while no instance exists. Show sets the
 * text and sizes the background. Update then fades and scales the toast in toward full opacity,
 * holds it for waitTime through the clock, and fades it back out. The state field switches between
 * animating toward mTarget and waiting.
 */
using UnityEngine;

class UINotify : MonoBehaviour
{
    protected static UINotify instance;

    UIPanel panel;

    UISprite background;

    UILabel text;

    Transform mTrans;

    float mTarget = 0f;

    float mCurrent = 0f;

    Vector3 mPos;

    Vector3 mSize;

    #region 持续机制

    Clock clock;

    public enum State
    {
        Transition,
        Wait
    }

    public bool scalingTransitions = true;


    public float appearSpeed = 10;
   
    public float waitTime = 1;

    #endregion

    void Awake()
    {
        instance = this;
        // The object must have a UIPanel and children named "Back" and "Content", otherwise these
        // lookups throw.
        panel = gameObject.GetComponent<UIPanel>();
        panel.depth = 100;
        mTrans = transform;
        background = UIGlobal.GetChildWidget<UISprite>(mTrans, "Back");
        text = UIGlobal.GetChildWidget<UILabel>(mTrans, "Content");
    }

    void Start()
    {
        SetAlpha(0f);
        clock = new Clock();
    }

    State state = State.Transition;

    /// <summary>
    /// Show the UITooltip.
    /// </summary>

    protected virtual void SetText(string tooltipText)
    {
        if (text != null && !string.IsNullOrEmpty(tooltipText))
        {
            mTarget = 1f;
            text.text = tooltipText;
            // The current position is taken as the resting point that the scale-in animation
            // slides toward.
            mPos = mTrans.localPosition;

            Transform t = text.transform;
            Vector3 textPos = t.localPosition;
            Vector3 textScle = t.localScale;

            // printedSize is multiplied by the label's scale to get its size in the parent's
            // units.
            mSize = text.printedSize;
            mSize.x *= textScle.x;
            mSize.y *= textScle.y;

            if (background != null && background.type == UIBasicSprite.Type.Sliced)
            {
                // A sliced background only grows, and only when the text would not fit. Its new
                // size is the text plus the left and right (or bottom and top) borders, plus twice
                // the gap between the text offset and the border.
                if (background.width < mSize.x || background.height < mSize.y)
                {
                    Vector4 v = background.border;
                    mSize.x += v.x + v.z + (textPos.x - v.x) * 2f;
                    mSize.y += v.y + v.w + (-textPos.y - v.y) * 2f;
                    background.width = Mathf.RoundToInt(mSize.x);
                    background.height = Mathf.RoundToInt(mSize.y);
                }
            }
            // Resetting mCurrent restarts the fade from invisible even if a toast is already
            // showing.
            mCurrent = 0;
            state = State.Transition;
        }
        else
        {
            // Empty text only lowers the target. If the toast is in the Wait state, it keeps
            // waiting and then fades out as usual.
            mTarget = 0f;
        }
    }

    protected virtual void Update()
    {
        UpdateState();
    }

    void UpdateState()
    {
        switch (state)
        {
            case State.Transition:
                if (mCurrent != mTarget)
                {
                    // Lerp with deltaTime times appearSpeed closes a fixed share of the remaining
                    // gap each frame. RealTime is NGUI's unscaled time, so the toast still
                    // animates while the game is paused.
                    mCurrent = Mathf.Lerp(mCurrent, mTarget, RealTime.deltaTime * appearSpeed);
                    if (Mathf.Abs(mCurrent - mTarget) < 0.001f)
                    {
                        mCurrent = mTarget;
                        // Only a finished fade-in, target 1, moves to Wait; a finished fade-out
                        // stays in Transition, doing nothing until the next Show.
                        if (mCurrent >= 0.5f)
                        {
                            state = State.Wait;
                        }
                    }
                    // Squaring eases the opacity, so at mCurrent 0.5 the panel is at 0.25 alpha.
                    SetAlpha(mCurrent * mCurrent);
                    if (scalingTransitions)
                    {
                        Vector3 offset = mSize * 0.25f;
                        offset.y = -offset.y;
                        // Scale goes from 1.5 at mCurrent 0 to 1 at mCurrent 1. At the same time
                        // the position slides from a quarter of the size left and up to the
                        // resting point.
                        Vector3 before = Vector3.one * (1.5f - mCurrent * 0.5f);
                        Vector3 after = Vector3.Lerp(mPos - offset, mPos, mCurrent);
                        mTrans.localPosition = after;
                        mTrans.localScale = before;
                    }
                }
                break;
            case State.Wait:
                if (clock.isDone(ref waitTime))
                {
                    mTarget = 0f;
                    state = State.Transition;
                }
                break;
        }
    }

    /// <summary>
    /// Set the tooltip's alpha.
    /// </summary>
    private void SetAlpha(float p)
    {
        panel.alpha = p;
    }

    /// <summary>
    /// Set the tooltip's text. Set to null in order to hide the tooltip.
    /// </summary>
    public static void Show(string msg)
    {
        if (instance != null)
        {
            instance.SetText(msg);
        }
    }

    void OnDestroy()
    {
        instance = null;
    }
}
