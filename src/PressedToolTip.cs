/*
 * Tells a long press apart from a tap on this GameObject. Pressing starts a coroutine that waits
 * tooltipDuration seconds, sets isTooltipVisible and sends OnPressedTooltip through
 * UICamera.Notify. Releasing stops the wait and clears the tooltip text. A release before the wait
 * ends is sent to the object as OnRealClicked, so the tooltip and the click never both fire for
 * one press.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 长按提示
/// </summary>
public class PressedToolTip : MonoBehaviour {
    public static float tooltipDuration = 0.5f;

    UIEventListener listener;
    bool isTooltipVisible;
    Task task;
    public void OnEnable()
    {
        if (listener == null)
        {
            listener = UIEventListener.Get(gameObject);
            // The handler is added only when onPress has no subscribers yet. listener is cached,
            // so later enables don't register it again.
            if (listener.onPress == null)
            {
                listener.onPress += OnPressed;
            }
        }
    }

    void OnPressed(GameObject obj, bool value)
    {
        if (value)
        {
            isTooltipVisible = false;
            if (task == null)
            {
                // One running wait per press: a second press while task is set doesn't start
                // another.
                task = new Task(ShowToolTip(), true);
            }
        }
        else
        {
            if (task != null)
            {
                task.Stop();
                task = null;
                UITooltip.ShowText(string.Empty);
            }
            // A press released after 0.3 seconds, with the default 0.5, still counts as a click.
            // One held past 0.5 doesn't.
            if (isTooltipVisible == false)
            {
                GameObject go = this.gameObject;
                if (NGUITools.GetActive(go))
                {
                    go.SendMessage("OnRealClicked", null, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
    }

    IEnumerator ShowToolTip()
    {
        yield return new WaitForSeconds(tooltipDuration);

        isTooltipVisible = true;
        UICamera.Notify(this.gameObject, "OnPressedTooltip", null);  
    }
}
