/*
 * Destroys its GameObject three seconds after each enable, using the Hide coroutine started in
 * OnEnable.
 */
using UnityEngine;
using System.Collections;

public class UIWarning : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
		}
	
	
	//持续时间后灰飞湮灭
	private IEnumerator Hide(){
		yield return new WaitForSeconds(3f);
		
		Destroy(gameObject);
		
		}

	void OnEnable(){
		
		StartCoroutine ("Hide");
		
		}
	
	}
