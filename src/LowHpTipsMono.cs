/*
 * Flashes the UITexture from opaque white to transparent and back, 0.5 s each way with a cubic
 * ease-in. Hide then leaves it transparent and kills the tween; ShowTips resets it to opaque
 * before tweening.
 */
using UnityEngine;
using Holoville.HOTween;

public class LowHpTipsMono: MonoBehaviour
{
    private Holoville.HOTween.Tweener m_Teweener;
    public UITexture texture;

    private Color m_start = new Color(1f, 1f, 1f, 1f);
    private Color m_end = new Color(1f, 1f, 1f, 0f);
    private float AnimTime = 0.5f;

    public void ShowTips()
    {
        ChangeColor();
    }

    private void ChangeColor()
    {
        texture.color = m_start;
        m_Teweener = HOTween.To(texture, AnimTime, new TweenParms().Prop("color", m_end).AutoKill(true).Ease(EaseType.EaseInCubic).Loops(2, LoopType.Yoyo).OnComplete(Hide));
    }

    public void Hide()
    {
        texture.color = m_end;
        if (m_Teweener != null)
        {
            m_Teweener.Kill();
        }
    }
}
