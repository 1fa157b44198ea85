/*
 * Turns this object toward Target each late frame while lookAt is set; clearing lookAt also clears
 * Target.
 */
using UnityEngine;

public class CgCameraLookAt : MonoBehaviour {
	public bool lookAt = false;
	public Transform Target;

	void Start () {

	}
	
	void Update () {

	}
    void LateUpdate()
    {
		if(lookAt)
		{
			if(Target)
			{
				transform.LookAt(Target);
			}
		}
		else
		{
			Target = null;
		}

    }
}
