/*
 * Instantiates the "Warning/UIWarning" prefab under the UI camera, with zeroed local position and
 * rotation and unit scale; no reference to it is kept.
 */
using UnityEngine;

public class Warning
{
    public Warning()
    {
    }

	public void PlayWarning()
    {
        GameObject _warningUI = Object.Instantiate(Resources.Load("Warning/UIWarning")) as GameObject;
        _warningUI.transform.parent = UICamera.mainCamera.transform;
        _warningUI.transform.localPosition = Vector3.zero;
        _warningUI.transform.localRotation = Quaternion.Euler(Vector3.zero);
        _warningUI.transform.localScale = Vector3.one;
    }
}
