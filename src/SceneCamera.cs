/*
 * Makes the main camera's CamerFollow chase this object. It adds and initializes the component if
 * it is missing, targets this transform, and applies preset 0 without changing the target; the
 * buttons switch between presets 0 and 1 the same way.
 */
using UnityEngine;

public class SceneCamera : MonoBehaviour 
{
	void Start () 
	{
		CamerFollow pFollow = Camera.main.GetComponent<CamerFollow>();

        if (pFollow == null)
        {
            pFollow = Camera.main.gameObject.AddComponent<CamerFollow>();
            CamerFollow.Init();
        }

        pFollow.car = this.transform;

	    CamerFollow.ChangeCamer(0,false);
	}
	
	void Update () 
	{
	
	}

    void OnGUI()
    {
        if (GUILayout.Button("Camer 1" )  )
        {
            CamerFollow.ChangeCamer(0,false);
        }
        if (GUILayout.Button("Camer 2"))
        {
            CamerFollow.ChangeCamer(1,false);
        }
    }
}
