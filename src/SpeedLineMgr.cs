/*
 * Loads one speed-line effect under the UI camera and toggles it on or off. Show and Hide do
 * nothing until Init has loaded it.
 */
using UnityEngine;

public class SpeedLineMgr
{
    public int SpeedBuffNum = 0;
    private FxLoder m_SpeedLine ;
    private static SpeedLineMgr m_sInstance = null;
    public static SpeedLineMgr Instance
    {
        get
        {
            if (m_sInstance == null)
            {
                m_sInstance = new SpeedLineMgr();
            }
            return m_sInstance;
        }
    }

    public void Init()
    {
        // SpeedBuffNum is reset on each Init, but the effect loads only once per singleton.
        SpeedBuffNum = 0;
        LoadSpeedLine();
    }

    void LoadSpeedLine() 
    {
        if (m_SpeedLine == null)
        {
            m_SpeedLine = new FxLoder();
            // GameObject.Find returns null when "UI Root/Camera" is absent, and reading .transform
            // then throws.
            m_SpeedLine.LoadFx(1023, GameObject.Find("UI Root/Camera").transform,false);
        }
    }

    public void ShowSpeedLine() 
    {
        if (m_SpeedLine != null)
        {
            m_SpeedLine.SetFxObjActive(true);
        }
    }

    public void HideSpeedLine() 
    {
        if (m_SpeedLine != null)
        {
            m_SpeedLine.SetFxObjActive(false);
        }
    }
}
