/*
 * Pulses the Arrow transforms in turn, in an endless loop. StartChange fades the arrow at m_Index
 * in from alpha 0 to 1 over AnimTime. Fade, the tween's completion handler, then fades it back to
 * 0 over the same time. StartChange reschedules itself with Invoke and wraps to the first arrow
 * after the last.
 */
using UnityEngine;
using Holoville.HOTween;
public class ArrowCtrl : MonoBehaviour {
	//记录UIBundle.prefab下各个箭头的顺序
	public Transform[] Arrow;
	//表示箭头移动的时间
	public float AnimTime;
	//记录当前箭头是第几个
	int m_Index;
	Tweener m_Tweener_Color;

	void Start () 
	{
		StartChange();
	}

	void Update () 
	{
	}

	/// <summary>
	/// 动画自动切换方法
	/// 当箭头移动到下一个节点时自动触发
	/// </summary>
	void StartChange()
	{
		if(m_Index < Arrow.Length)
		{
			AlphaChange(Arrow[m_Index],0f,1f,AnimTime);
			m_Index++;
			// The next arrow starts after 1.2 × AnimTime, before this one finishes fading out at 2
			// × AnimTime. With AnimTime 1, the next fade-in begins at 1.2 s while this arrow fades
			// out until 2 s.
			Invoke("StartChange",AnimTime*1.2f);
		}
		else
		{
			m_Index = 0;
			StartChange();
		}
	}

	void AlphaChange(Transform pTrans,float pStartAlpha,float pEndAlpha,float pAnimTime)
	{
		// Only one tween is tracked; it is stopped only if it still runs on this same arrow.
		if(m_Tweener_Color != null && m_Tweener_Color.target == (object)pTrans.GetComponent<UISprite>())
		{
			m_Tweener_Color.Kill();
		}
		UISprite mySprite = pTrans.GetComponent<UISprite>();
		if(mySprite)
		{
			Color newColor = new Color(1.0f,1.0f,1.0f,pStartAlpha);
			mySprite.color = newColor;
			m_Tweener_Color = HOTween.To(mySprite, pAnimTime, new TweenParms().Prop("alpha",pEndAlpha).AutoKill(true).Ease(EaseType.EaseInCubic).OnComplete(Fade, mySprite, pEndAlpha, pStartAlpha, pAnimTime));
		}
	}

	void Fade(TweenEvent pData)
	{
		if(m_Tweener_Color != null)
		{
			m_Tweener_Color.Kill();
		}
		if(pData.parms == null)
			return;
		// OnComplete passes (sprite, end, start, time), so indices 1 and 2 swap the alphas and
		// this tween runs from 1 back to 0.
		Color newColor = new Color(1.0f,1.0f,1.0f,(float)pData.parms[1]);
		((UISprite)pData.parms[0]).color = newColor;
		m_Tweener_Color = HOTween.To((UISprite)pData.parms[0], (float)pData.parms[3], new TweenParms().Prop("alpha", (float)pData.parms[2]).AutoKill(true).Ease(EaseType.EaseInCubic));
	}
}
