/*
 * Base class for UI windows that ties showing and hiding to the GameObject's active state. Show
 * calls OnShow before activating, and Hide deactivates before calling OnHide, so each hook runs
 * only on a real state change. The first OnShow runs every child UIAnchor once. For types other
 * than the start and splash windows, it also hooks the window into UIseLoader and replaces label
 * text containing #number# with localized text.
 */
using UnityEngine;

/// <summary>
/// 所有UI的基类
/// </summary>
public class UIBase : MonoBehaviour
{
    private bool m_HasOnLoad = false;
    public bool InShowing()
    {
        return this.gameObject.activeSelf;
    }

    public void Show()
    {
        if (this.gameObject.activeSelf) return;
        OnShow();
        this.gameObject.SetActive(true);
    }

    public void Hide()
    {
        if (!this.gameObject.activeSelf) return;
        this.gameObject.SetActive(false);
        OnHide();
    }

    protected string uiName;

    private bool isHooked = false;

    private bool isAnchored = false;

    public virtual void OnShow()
    {
        if (!isAnchored)
        {
            // The flag is set before the anchors run, so this block executes once per instance.
            isAnchored = true;
            UIAnchor[] anchors = gameObject.GetComponentsInChildren<UIAnchor>(true);
            for (int i = 0; i < anchors.Length; i++)
            {
                if (anchors[i] != null)
                {
                    anchors[i].runOnlyOnce = true;

                    anchors[i].Awake();
                    anchors[i].Start();
                }
            }
        }

        if (!isHooked && GetType().Name != "UIStart" && GetType().Name != "UILogoSplash" && GetType().Name != "UILogoSplash_1" )
        {
            isHooked = true;

            UIseLoader.Hook(this);

            int wordId;

            UILabel[] labels = gameObject.GetComponentsInChildren<UILabel>(true);
            for (int i = 0; i < labels.Length; i++)
            {
                // Finds digits between two # marks; "#12#" yields 12 and the whole label text is
                // replaced, while "##" gives an empty match that TryParse rejects.
                var match = System.Text.RegularExpressions.Regex.Match(labels[i].text, "(?<=#)\\d*(?=#)");
                if (match.Success && int.TryParse(match.Value, out wordId))
                {
                    labels[i].text = MulLan.GetText(wordId);
                }
            }
        }
    }
    public void TryDoOnLoad()
    {
    }
    public virtual void OnHide() { }

    /// <summary>
    /// UIManager calls this right after instantiation; it records the type name and moves the
    /// window to its parent's origin.
    /// </summary>
    public virtual void OnLoad()
    {
        uiName = GetType().Name;
        transform.localPosition = Vector3.zero;
    }

}
