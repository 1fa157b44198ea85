/*
 * Shows a low-health overlay: the LowHpTips prefab is loaded under the UI camera on first Show,
 * and its LowHpTipsMono does the actual showing and hiding.
 */
using UnityEngine;

public class CameraLessHpTips : CameraEffectBase
{
    private GameObject m_TipsObject;
    private LowHpTipsMono m_LowHpTipsMono;

    public CameraLessHpTips()
    { }

    public override void Load()
    {
        m_TipsObject = Object.Instantiate(Resources.Load("LowHpTips")) as GameObject;
        m_TipsObject.transform.parent = UICamera.mainCamera.transform;
        m_TipsObject.transform.localPosition = Vector3.zero;
        m_TipsObject.transform.localScale = Vector3.one;

        m_LowHpTipsMono = m_TipsObject.GetComponent<LowHpTipsMono>();
    }

    public override void Show()
    {
        if (m_LowHpTipsMono == null)
        {
            Load();
        }

        // Hiding first means a Show while the tips are already up restarts them instead of
        // stacking them.
        Hide();

        m_LowHpTipsMono.ShowTips();
    }

    public override void Hide()
    {
        if (m_LowHpTipsMono != null)
        {
            m_LowHpTipsMono.Hide();
        }
    }

    public override void Clear()
    {
        // Once destroyed, the cached component compares as null in Unity, so the next Show loads a
        // fresh prefab.
        Object.Destroy(m_TipsObject);
    }
}
