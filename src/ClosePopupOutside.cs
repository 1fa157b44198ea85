/*
 * Closes the top popup when the player left-clicks outside its first panel. On the first enable it
 * caches the PopupBase on this object and builds a rectangle from that panel's local corners. Each
 * frame, while this popup is on top and showing, a click is mapped from screen pixels into UI
 * units centred on the screen and tested against that rectangle.
 */
using UnityEngine;
using System;

public class ClosePopupOutside : MonoBehaviour
{
    PopupBase popup;
    Rect rect;
    Bounds b;

    void OnEnable()
    {
        if (popup == null)
        {
            popup = gameObject.GetComponent<PopupBase>();
            UIPanel panel = popup.panels[0];
            Vector3[] corners = panel.localCorners;
            // Corners 0 and 2 are opposite corners, so their difference gives width and height,
            // and corner 0 gives the rectangle's origin.
            Vector3 v = corners[2] - corners[0];
            Vector3 va = corners[0];
            rect = new Rect(va.x, va.y, v.x, v.y);
            print(rect);

            // b feeds only the debug draw in Update; the hit test uses rect.
            Vector3 center = (corners[2] - corners[1]) / 2 + va;
            b = new Bounds(center, v);

        }
    }

    void Update()
    {
        NGUIDebug.DrawBounds(b);
        if (PopupControl.instance.IsTop(popup) && popup.InShowing())
        {
            if (Input.GetMouseButtonDown(0))
            {

                Vector2 mousePosition = UICamera.lastTouchPosition;
                // For example, on a 1080-pixel-wide screen with activeWidth 720, a click at x =
                // 540 maps to 360 − 360 = 0, the centre.
                mousePosition.x = (mousePosition.x / Screen.width) * UIManager.activeWidth - UIManager.activeWidth / 2;
                mousePosition.y = (mousePosition.y / Screen.height) * UIManager.activeHeight - UIManager.activeHeight / 2;

                if (!rect.Contains(mousePosition))
                {
                    PopupControl.instance.PopOut();
                }
            }
        }
    }
}
