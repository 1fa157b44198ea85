/*
 * Holds the main camera's MotionBlur component behind a lazily created singleton. Init adds and
 * configures the component only on OpenGL ES 3.0 devices or in the editor, then always leaves it
 * disabled.
 */
using UnityEngine;

public class MotionBlurMgr
{
    private MotionBlur m_MotionBlur;

    private static MotionBlurMgr m_Instance = null;

    private int qualitySteps;
    private float motionScale;
    private float minVelocity;
    private float maxVelocity;
    private int workerThreads;

    public static MotionBlurMgr Instance
    {
        get
        {
            if (m_Instance == null) 
            {
                m_Instance = new MotionBlurMgr();
            }
            return MotionBlurMgr.m_Instance;
        }
    }

    public void Init()
    {
        bool bools = true;
        m_MotionBlur = Camera.main.camera.gameObject.GetComponent<MotionBlur>();
        string findstrs = ("OpenGL ES 3.0").ToUpper();
        // The device string is upper-cased before the Contains check, so the match ignores case.
        bool bl = SystemInfo.graphicsDeviceVersion.ToUpper().Contains(findstrs) || Application.isEditor == bools;
        if (bl)
        {
            // On other devices, a MotionBlur already on the camera is kept but not configured, and
            // OpenMotionBlur can still enable it.
            if (m_MotionBlur == null)
            {
                m_MotionBlur = Camera.main.camera.gameObject.AddComponent<MotionBlur>();
            }
            m_MotionBlur.shader = Shader.Find("Hidden/MotionBlur");
            m_MotionBlur.blurAmount = 0.6f;
        }
        CloseMotionBlur();
    }

    public void OpenMotionBlur()
    {
        // This does nothing when no component was found or added.
        if (m_MotionBlur == null) return;
        m_MotionBlur.enabled = true;
    }
    public void CloseMotionBlur()
    {
        if (m_MotionBlur == null) return;
        m_MotionBlur.enabled = false;
    }
}
