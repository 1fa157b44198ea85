/*
 * Shows a screen-crack overlay under the UI camera, loading the ScreenBreak prefab on first Show.
 * Each Show also registers DoHide with TimeManager, and Hide both deactivates the overlay and
 * removes that registration.
 */
using UnityEngine;

public class CameraScreenBroken : CameraEffectBase
{
    public GameObject m_BrokenObject;

    public CameraScreenBroken()
    { }

    public override void Load()
    {
        m_BrokenObject = Object.Instantiate(Resources.Load("ScreenBreak")) as GameObject;
        m_BrokenObject.transform.parent = UICamera.mainCamera.transform;
        m_BrokenObject.transform.localPosition = Vector3.zero;
        m_BrokenObject.transform.localScale = Vector3.one;

    }

    public override void Show()
    {
        if (m_BrokenObject == null)
        {
            Load();
        }

        m_BrokenObject.SetActive(true);

        // DoHide is registered so that TimeManager calls it later and the overlay turns itself
        // off; the numeric arguments are passed through as they stand.
        TimeManager.AddTimeBack(new TimeBackHandle(DoHide), 0.0f, 1.0f, 1, null);
    }

    private void DoHide(params object[] args)
    {
        Hide();
    }

    public override void Hide()
    {
        if (m_BrokenObject != null)
        {
            m_BrokenObject.SetActive(false);
        }

        // A fresh TimeBackHandle over DoHide on this instance equals the one added in Show,
        // because C# delegate equality compares target and method.
        TimeManager.RemoveTimeBack(new TimeBackHandle(DoHide));
    }

    public override void Clear()
    {
        Object.Destroy(m_BrokenObject);
    }

   
}
