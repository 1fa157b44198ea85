/*
 * Moves the main camera to a stored preset of position, rotation, clip planes and field of view.
 * The instance getter first looks for a component already in the scene; only if none is found does
 * it create one from the asset that AssetManager loads. Awake caches Camera.main and the "UI Root"
 * transform, so both must exist when the component wakes. ForUI applies the ui preset and puts the
 * UI root back at its local origin.
 */
using System;
using UnityEngine;

[Serializable]
public class CameraSet
{
    public Vector3 pos;

    public Vector3 rotation;

    public float near;

    public float far;

    /// <summary>
    /// This is stored as a whole number and cast to float in Set, so a preset can only hold
    /// whole-degree fields of view.
    /// </summary>
    public int fov;
}

public class Camera3DSwitch : MonoBehaviour
{
    public CameraSet ui;

    private Camera cam;

    private Transform root;

    private static Camera3DSwitch mInstance;

    public static Camera3DSwitch instance
    {
        get
        {
            if (Camera3DSwitch.mInstance == null)
            {
                Camera3DSwitch.mInstance = UnityEngine.Object.FindObjectOfType<Camera3DSwitch>();
            }
            if (Camera3DSwitch.mInstance == null)
            {
                GameObject gameObject = AssetManager.LoadRightNow("CameraSetSwitch", 5).CreateGameObject();
                Camera3DSwitch.mInstance = gameObject.GetComponent<Camera3DSwitch>();
            }
            return Camera3DSwitch.mInstance;
        }
    }

    private void Awake()
    {
        this.cam = Camera.main;
        this.root = GameObject.Find("UI Root").transform;
    }

    public void ForRace()
    {
    }

    public void ForUI()
    {
        this.Set(this.ui);
        this.root.localPosition = Vector3.zero;
    }

    private void Set(CameraSet set)
    {
        Transform transform = this.cam.transform;
        transform.position = set.pos;
        // The stored Euler angles are turned into a quaternion, and the position is a world
        // position rather than a local one.
        transform.rotation = Quaternion.Euler(set.rotation);
        this.cam.nearClipPlane = set.near;
        this.cam.farClipPlane = set.far;
        this.cam.fieldOfView = (float)set.fov;
    }
}
