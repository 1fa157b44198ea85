/*
 * Reference-counts speed-line requests: every Show increments a counter and activates the effect,
 * every Hide decrements it, and the effect is deactivated only when the count returns to zero. For
 * example, two Shows and one Hide leave the count at 1 and the lines visible.
 */
using UnityEngine;

public class CameraSpeedLine : CameraEffectBase
{
    private int m_SpeedBuffNum = 0;//记录有多少个加速buff
    FxLoder m_SpeedLine;

    public CameraSpeedLine()
    { }

    public override void Load()
    {
        if (m_SpeedLine == null)
        {
            m_SpeedLine = new FxLoder();
            m_SpeedLine.LoadFx(1023, UICamera.mainCamera.transform,true);
            m_SpeedBuffNum = 0;
        }
    }

    public override void Show()
    {
        if (m_SpeedLine == null)
        {
            Load();
        }
        m_SpeedBuffNum++;
        m_SpeedLine.SetFxObjActive(true);
    }

    public override void Hide()
    {
        if (m_SpeedLine != null)
        {
            m_SpeedBuffNum--;
            if (m_SpeedBuffNum == 0)
            {
                m_SpeedLine.SetFxObjActive(false);
            }
        }
    }

    public override void Clear()
    {
        if (m_SpeedLine != null)
        {
            m_SpeedBuffNum = 0;
            m_SpeedLine.DestroyFx();

            // Nulling the loader makes the next Show call Load again, which recreates the effect
            // and restarts the count at zero.
            m_SpeedLine = null;
        }
    }
}
