/*
 * Shows a warning overlay built from the Warning/UIWarning prefab, parented to the UI camera on
 * first Show and toggled by activating or deactivating it.
 */
using UnityEngine;

public class CameraWarning : CameraEffectBase
{
    private GameObject m_WarningObject;

    public CameraWarning()
    { }

    public override void Load()
    {
        m_WarningObject = Object.Instantiate(Resources.Load("Warning/UIWarning")) as GameObject;
        m_WarningObject.transform.parent = UICamera.mainCamera.transform;
        m_WarningObject.transform.localPosition = Vector3.zero;
        // Local rotation is reset as well, so the overlay faces the same way as the UI camera
        // whatever rotation the prefab carries.
        m_WarningObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
        m_WarningObject.transform.localScale = Vector3.one;
    }

    public override void Show()
    {
        if (m_WarningObject == null)
        {
            Load();
        }

        m_WarningObject.SetActive(true);
    }

    public override void Hide()
    {
        if (m_WarningObject != null)
        {
            m_WarningObject.SetActive(false);
        }
    }

    public override void Clear()
    {
        // After destruction the field compares as null in Unity, so the next Show loads the prefab
        // again.
        Object.Destroy(m_WarningObject);
    }
}
