/*
 * Caches the main camera's transform when awoken, and holds an orbit center and a rotation speed;
 * Update switches on the roam mode, which starts as Auto.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;

public class CarRoam : MonoBehaviour
{
    private Camera cam;
    private Transform camTrans;
    public Vector3 center = Vector3.zero;
    public float eulerSpeed = 30;

    RoamType roam = RoamType.Auto;

    private void Awake()
    {
        // cam is private with no initializer, so on Awake it is null and Camera.main is taken.
        if (null == cam)
        {
            cam = Camera.main;
        }
        camTrans = cam.transform;
    }

    private void Update()
    {
        switch (roam)
        {
            case RoamType.Auto:
                break;
            case RoamType.Manual:
                break;
            default:
                break;
        }
    }
}
