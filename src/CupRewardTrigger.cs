/*
 * Makes its object a pressable reward cup. OnLoad adds an NGUI press listener, stores
 * UIGlobal.GetPxPos of the object as pxPos, and forwards each press and release, with itself, to
 * the callback.
 */
using UnityEngine;
using System;

public class CupRewardTrigger : MonoBehaviour
{
    public Vector3 pxPos { get; private set; }
    public GKRewardLevel reward = GKRewardLevel.silver;

    Transform clickArea;
    Action<CupRewardTrigger, bool> pressed;

    public  void OnLoad(Action<CupRewardTrigger, bool> pressed)
    {
        clickArea = transform;
        
        UIEventListener.Get(clickArea.gameObject).onPress += OnPressed;

        pxPos = UIGlobal.GetPxPos(clickArea);
        this.pressed = pressed;
    }

    void OnPressed (GameObject obj, bool isPress)
    {
        pressed(this, isPress);
    }
	
}
