/*
 * Drives a horizontal NGUI scroll view with left and right arrow buttons, and snaps it to whole
 * steps after a drag. A click or a finished drag adds a signed amount to a pending offset. Update
 * then moves the scroll bar's value toward that offset at slideSpeed per second. Movement stops
 * when the offset changes sign or the bar reaches an end, and arrow visibility is refreshed
 * whenever sliding ends or a drag finishes. Awake caches the bar and panel before any click can
 * arrive.
 */
using UnityEngine;

internal class ArrowSlide : MonoBehaviour
{
    public UIScrollView scroll;

    private UIPanel panel;

    private UIProgressBar bar;

    public GameObject arrowLeft;

    public GameObject arrowRight;

    private const string NameLeft = "Left";

    private const string NameRight = "Right";

    private bool isSliding;

    /// <summary>
    /// Fraction of the scroll bar's 0..1 range that one arrow click moves; a value of zero or less
    /// makes Awake derive it from the item count.
    /// </summary>
    public float onceSlideDistance = 0;

    public float slideSpeed = 1f;

    private float offset;

    private void Awake()
    {
        this.bar = this.scroll.horizontalScrollBar;
        this.panel = this.scroll.panel;
        
        this.scroll.onDragFinished += new UIScrollView.OnDragFinished(this.OnDragFinished);
        
        // Both arrows share one click handler, so these names are how OnClickArrow tells them
        // apart.
        this.arrowLeft.name = NameLeft;
        this.arrowRight.name = NameRight;
        
        UIEventListener.Get(this.arrowLeft).onClick += new UIEventListener.VoidDelegate(this.OnClickArrow);
        UIEventListener.Get(this.arrowRight).onClick += new UIEventListener.VoidDelegate(this.OnClickArrow);
        
        if (onceSlideDistance <= 0)
        {
            ReCalculateDistance();
        }

        // Snaps the starting position to a step and sets the initial arrow visibility.
        OnDragFinished();
    }

    private void ReCalculateDistance()
    {
        // Counts the children of the panel's first child as columns, so 4 children give a step of
        // 0.25.
        float col = this.scroll.panel.cachedTransform.GetChild(0).childCount;
        onceSlideDistance = 1 / col;
    }

    private void OnClickArrow(GameObject obj)
    {
        // The left arrow raises the bar value; the right arrow lowers it.
        if (obj.name == NameLeft)
        {
            this.Slide(1);
        }
        else
        {
            this.Slide(-1);
        }
    }

    private void Slide(int dir)
    {
        this.offset += (float)dir * onceSlideDistance;
        this.isSliding = true;
    }

    private void Slide(int dir, float distance)
    {
        this.offset += (float)dir * distance;
        this.isSliding = true;
    }
    
    private void Update()
    {
        if (this.isSliding)
        {
            float shink = this.slideSpeed * Time.deltaTime;
            // The direction comes from the sign of the remaining offset, and an offset of exactly
            // zero counts as negative.
            int dir = this.offset > 0f ? 1 : -1;
            shink *= (float)dir;
            this.bar.value += shink;
            this.offset += -1f * shink;

            // Stops once the remaining offset crosses zero, so the last frame can overshoot by up
            // to one frame's movement.
            if (dir > 0 && this.offset <= 0)
            {
                this.EndSliding();
            }

            if (dir < 0 && this.offset >= 0)
            {
                this.EndSliding();
            }

            // Also stops at either end of the bar, whatever offset remains.
            if (this.bar.value >= 1f || this.bar.value <= 0f)
            {
                this.EndSliding();
            }
        }
    }

    private void EndSliding()
    {
        this.isSliding = false;
        // Discards any remainder so the next click starts from a clean offset.
        this.offset = 0f;
        this.UpdateBtnsVisible();
    }

    private void OnDragFinished()
    {
        this.UpdateBtnsVisible();

        // Works in integer ten-thousandths so the modulo is exact. For example, value 0.37 with
        // step 0.25 gives 3700 and 2500, remainder 1200, which is below 1250, so it slides back
        // 0.12 to 0.25.
        float value = 10000f;
        int realDistance = Mathf.FloorToInt(this.bar.value * value);
        int realOne = Mathf.FloorToInt(this.onceSlideDistance * value);
        int count = realDistance / realOne;
        float subDistance = realDistance % realOne;

        // realOne / 2 is integer division, so a remainder of exactly half a step rounds forward.
        if (subDistance >= realOne / 2)
        {
            this.Slide(1, (realOne - subDistance) / value);
        }
        else
        {
            this.Slide(-1, subDistance / value);
        }
    }

    private void UpdateBtnsVisible()
    {
        this.arrowLeft.SetActive((this.bar.value < 1f));
        this.arrowRight.SetActive((this.bar.value > 0f));
    }
}
