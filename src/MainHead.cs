/*
 * Once started, calls SceneLoad.CheckLoadScene every 0.2 seconds for as long as its coroutine
 * keeps running.
 */
using UnityEngine;
using System.Collections;
public class MainHead : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		StartCoroutine("CheckSceneLoad");
	}

	IEnumerator CheckSceneLoad()
	{
		while(true)
		{
			SceneLoad.CheckLoadScene();
			yield return new WaitForSeconds(0.2f);
		}
	}
}
