/*
 * Lazily created singleton for the low-HP overlay. The constructor starts an asynchronous load of
 * the LowHpTips resource, and FinishLoadTips places it under UI Root. Show and Release record the
 * wanted state in m_InLoading and apply it at once if the overlay exists. A call made before
 * loading finishes is therefore applied when the load completes.
 */
using UnityEngine;

public class LowHpTips
{
    private static LowHpTips singleton;

    private GameObject m_TipsObject;
    private LowHpTipsMono m_LowHpTipsMono;

    private bool m_InLoading;

    private LowHpTips()
    {
        AssetManager.ResourceAsync("LowHpTips", new ResourceLoadHandle(FinishLoadTips), new object[0]);
    }

    public static LowHpTips GetInstance()
    {
        if (singleton == null)
        {
            singleton = new LowHpTips();
        }
        return singleton;
    }

    private void FinishLoadTips(GameObject pGameObject, object[] pArgs)
    {
        // Throws if no object named UI Root exists when loading finishes.
        Transform parent = UnityEngine.GameObject.Find("UI Root").transform;
        m_TipsObject = (GameObject)pGameObject.gameObject;
        m_TipsObject.transform.parent = parent;
        m_TipsObject.transform.localPosition = Vector3.zero;
        m_TipsObject.transform.localScale = Vector3.one;
        m_LowHpTipsMono = m_TipsObject.GetComponent<LowHpTipsMono>();

        if (m_InLoading)
        {
            m_LowHpTipsMono.ShowTips();
        }
        else
        {
            m_LowHpTipsMono.Hide();
        }
    }

    public void Show()
    {
        m_InLoading = true;
        if (m_LowHpTipsMono != null)
        {
            m_LowHpTipsMono.ShowTips();
        }
    }

    public GameObject GetHpTipsObj()
    {
        return m_TipsObject;
    }

    public void Release()
    {
        m_InLoading = false;
        if (m_LowHpTipsMono != null)
        {
            m_LowHpTipsMono.Hide();
        }
    }
}
