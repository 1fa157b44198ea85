/*
 * Lazily creates one shared manager that holds one instance of each camera overlay effect and
 * routes Show, Hide and Clear requests to them by CameraEffect value. Each overlay is built on its
 * first Show and kept afterwards, while Hide and Clear touch only effects that already exist.
 * Shaking is handled differently: a CameraShake component is found or added on whichever camera is
 * passed in, and the animation effect is started through its own method rather than through Show.
 */
using UnityEngine;

public class CameraEffectMgr
{
    private CameraEffectBase m_SpeedLine;
    private CameraEffectBase m_LessTips;
    private CameraEffectBase m_ScreenBroken;
    private CameraWarning m_Warning;
    private CameraAnimation m_Animation;
    private CameraShake m_CameraShake;

    /// <summary>
    /// Instance builds the manager on first access and returns that same object on every later
    /// read.
    /// </summary>
    private static CameraEffectMgr m_Instance;
    public static CameraEffectMgr Instance
    {
        get 
        {
            if (m_Instance == null)
            {
                m_Instance = new CameraEffectMgr();
            }
            return m_Instance;
        }
    }

    /// <summary>
    /// Each branch creates its effect on the first request and keeps it, so repeated Show calls
    /// reuse one object; CameraEffect.Animation has no branch here and is started through
    /// ShowCameraAnimation.
    /// </summary>
    public void Show(CameraEffect type)
    {
        switch (type)
        {
            case CameraEffect.LessTips:
                if (m_LessTips == null)
                {
                    m_LessTips = new CameraLessHpTips();
                }
                m_LessTips.Show();
                break;

            case CameraEffect.ScreenBroken:
                if (m_ScreenBroken == null)
                {
                    m_ScreenBroken = new CameraScreenBroken();
                }
                m_ScreenBroken.Show();
                break;

            case CameraEffect.SpeedLine:
                if (m_SpeedLine == null)
                {
                    m_SpeedLine = new CameraSpeedLine();
                }
                m_SpeedLine.Show();
                break;

            case CameraEffect.Warning:
                if (m_Warning == null)
                {
                    m_Warning = new CameraWarning();
                }
                m_Warning.Show();
                break;
        }
    }

    //震动
    public void ShowCameraShake(GameObject camera, float intensity = 0.24F, float decay = 0.01F, TimerEndHandle endHandle = null) //设定震动系数 0.24f, 0.01f
    {
        // The component is looked up on every call and the field is overwritten, so it tracks only
        // the camera shaken last; calling again on the same camera restarts the shake from that
        // camera's current pose.
        m_CameraShake = camera.GetComponent<CameraShake>();
        if (m_CameraShake == null)
        {
            m_CameraShake = camera.AddComponent<CameraShake>();
        }
        m_CameraShake.Shake(intensity, decay, endHandle);
    }

    public void ShowCameraAnimation(int id = 1, bool isFitNow = false)
    {
        if (m_Animation == null)
        {
            m_Animation = new CameraAnimation();
        }
        m_Animation.Show(id, isFitNow);
    }

    /// <summary>
    /// Effects that were never shown are still null and are skipped, so calling Hide before Show
    /// does nothing.
    /// </summary>
    public void Hide(CameraEffect type)
    {
        switch (type)
        {
            case CameraEffect.LessTips:
                if (m_LessTips != null)
                {
                    m_LessTips.Hide();
                }
                break;

            case CameraEffect.ScreenBroken:
                if (m_ScreenBroken != null)
                {
                    m_ScreenBroken.Hide();
                }
                break;

            case CameraEffect.SpeedLine:
                if (m_SpeedLine != null)
                {
                    m_SpeedLine.Hide();
                }
                break;

            case CameraEffect.Warning:
                if (m_Warning != null)
                {
                    m_Warning.Hide();
                }
                break;
            case CameraEffect.Animation:
                if (m_Animation != null)
                {
                    m_Animation.Hide(false);
                }
                break;
        }
    }

    /// <summary>
    /// Clear lets each effect release what it loaded but keeps the effect instances, so a later
    /// Show goes back to the same objects.
    /// </summary>
    public void Clear()
    {
        if (m_LessTips != null)
        {
            m_LessTips.Clear();
        }
        if (m_ScreenBroken != null)
        {
            m_ScreenBroken.Clear();
        }
        if (m_SpeedLine != null)
        {
            m_SpeedLine.Clear();
        }
        if (m_Warning != null)
        {
            m_Warning.Clear();
        }
        if (m_Animation != null)
        {
            m_Animation.Clear();
        }
    }
}
