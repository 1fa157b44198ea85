/*
 * Runs a full-screen fade overlay made from the "Fade" resource and kept in FadeManager.m_Fade,
 * which CGManager.Init creates. StartFade builds a FadeObj for a story ActGradual action. The
 * FadeObj shows the overlay and tweens its UITexture alpha with HOTween, and when the tween
 * completes it calls StoryManager.FinishAction for that action. EndFade hides the overlay through
 * FadeObj.Release.
 */
using UnityEngine;
using Holoville.HOTween;

public class FadeManager
{
    private const string FadeName = "Fade";
    public static GameObject m_Fade;
    private static FadeObj m_FadeObj;

    #region fade
    /// <summary>
    /// 设置颜色
    /// </summary>
    public static void ShowFadeObj(float pAlph)
    {
        // The tint stays white and only the alpha changes, for example 0.5 for a half-covered
        // screen.
        if (m_Fade)
        {
            UITexture uitexture = m_Fade.GetComponent<UITexture>();
            if (uitexture)
            {
                uitexture.color = new Color(1, 1, 1, pAlph);
            }
            m_Fade.SetActive(true);
        }
    }

    /// <summary>
    /// 隐藏Fade对象
    /// </summary>
    public static void HitFadeObj()
    {
        if (m_Fade)
        {
            m_Fade.SetActive(false);
        }
    }

    /// <summary>
    /// 开始淡入,淡出
    /// </summary>
    public static void StartFade(ActGradual pActGradual)
    {
        // FadeIn tweens alpha from 1 to 0, uncovering the scene, and FadeOut from 0 to 1. Any
        // other type shows the overlay but starts no tween, so the action is never finished.
        FadeType type = (FadeType)pActGradual.gradualType;
        m_FadeObj = new FadeObj(pActGradual);
        switch (type)
        {
            case FadeType.FadeIn:
                m_FadeObj.AlphaChange(m_Fade.transform, 1, 0, pActGradual.gradualTime);
                break;
            case FadeType.FadeOut:
                m_FadeObj.AlphaChange(m_Fade.transform, 0, 1, pActGradual.gradualTime);
                break;
        }
    }

    /// <summary>
    /// 结束Fade
    /// </summary>
    public static void EndFade()
    {
        if (m_FadeObj != null)
            m_FadeObj.Release();
           m_FadeObj = null;
    }

    /// <summary>
    /// 创建Fade对象
    /// </summary>
    public static GameObject CreateFadeObj()
    {
        // The clone is renamed "_Fade" and placed under the object named "UI Root".
        GameObject obj = GameObject.Instantiate(Resources.Load(FadeName)) as GameObject;
        obj.transform.name = "_Fade";
        Transform fatherObj = GameObject.Find("UI Root").transform;
        if (fatherObj)
        {
            obj.transform.parent = fatherObj;
        }
        return obj;
    }


    #endregion
}

/// <summary>
/// Fade特效对象
/// </summary>
public class FadeObj
{
    private ActGradual m_ActGradual;

    public FadeObj(ActGradual pActGradual)
    {
        m_ActGradual = pActGradual;
        // Building a FadeObj already shows the overlay before any tween starts.
        if (FadeManager.m_Fade)
        {
            FadeManager.m_Fade.SetActive(true);
        }
    }

    /// <summary>
    /// Alpha渐变
    /// </summary>
    public void AlphaChange(Transform pTrans, float pStartAlpha, float pEndAlpha, float pAnimTime)
    {
        // Without a UITexture no tween starts, so CallBack never runs and the action stays
        // unfinished.
        UITexture uitext = pTrans.GetComponent<UITexture>();
        if (uitext)
        {
            Color startc = new Color(1, 1, 1, pStartAlpha);
            uitext.color = startc;
            Color endc = new Color(1, 1, 1, pEndAlpha);
            // The tween eases in cubically from start to end alpha. AutoKill(false) keeps the
            // tweener after it completes, and OnComplete finishes the story action.
            Tweener uiTween = HOTween.To(uitext, pAnimTime, new TweenParms().Prop("color", endc).AutoKill(false).Ease(EaseType.EaseInCubic).OnComplete(CallBack));
        }
    }

    private void CallBack()
    {
        StoryManager.FinishAction(m_ActGradual);
    }

    /// <summary>
    /// 释放
    /// </summary>
    public void Release()
    {
        // Release only hides the overlay. It does not finish the action or stop the tween.
        if (FadeManager.m_Fade)
            FadeManager.m_Fade.SetActive(false);
    }
}
