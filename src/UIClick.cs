/*
 * Positions a clickable hint next to a label and bobs its arrow child up and down with a HOTween
 * yoyo tween until the tween is killed.
 */
using UnityEngine;
using Holoville.HOTween;


public class UIClick
{
    public UILabel Label;
    public Transform ClickTrans;
    private Transform ArrowTrans;
    private Tweener m_Tweener;

    private float m_Offset = 28;
    private float m_Pix = 2;
    private float m_Move_y = 4;
    private float m_AnimTime = 0.3f;
	
	public UIClick(Transform pClickTrans)
    {
        ClickTrans = pClickTrans;

        // If there is no "arrowSprite" child, the constructor returns with ArrowTrans unset.
        Transform arrow = pClickTrans.FindChild("arrowSprite");

        if(!arrow)
        {
            return;
        }

        ArrowTrans = arrow;
	}

    public void SetUIVec(UILabel pLabel)
    {
        Label = pLabel;
        // Places the hint in steps of m_Offset past the label. For example, a width of 112 gives
        // 112 / 56 + 2 = 4, so x = 4 × 28 = 112.
        float count = Label.localSize.x / (m_Offset * 2) + m_Pix;
        ClickTrans.localPosition = new Vector3(count * m_Offset, ClickTrans.localPosition.y, ClickTrans.localPosition.z);
    }

    public void Play()
    {
        Vector3 start = ArrowTrans.localPosition;
        // The arrow moves 4 units up from where it is now.
        Vector3 end = new Vector3(ArrowTrans.localPosition.x, ArrowTrans.localPosition.y + m_Move_y, ArrowTrans.localPosition.z);
        PlayAnim(ArrowTrans, start, end, m_AnimTime);
    }


    private void PlayAnim(Transform pTrans, Vector3 pStartVec, Vector3 pEndVec, float pAnimTime = 0.1f)
    {
        pTrans.localPosition = pStartVec;

        // Yoyo loops between start and end, with each leg taking pAnimTime; a million loops means
        // the tween only ends when killed. AutoKill removes it when it finishes.
        m_Tweener = HOTween.To(pTrans, pAnimTime, new TweenParms().Prop("localPosition", pEndVec).AutoKill(true).Loops(1000000, LoopType.Yoyo));
    }


    /// <summary>
    /// Stops the bobbing. If Play has not been called, it does nothing.
    /// </summary>
    public void KillTweener()
    {
        if (m_Tweener != null)
        {
            m_Tweener.Kill();
        }
    }
}
