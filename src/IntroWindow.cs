/*
 * Base for a detail window. Cached stores this GameObject as the window and hooks btnDetail to
 * OpenWindow. Disabling hides the window.
 */
using UnityEngine;

public class IntroWindow : MonoBehaviour {

	protected GameObject window;
	public UIButton btnDetail;

	protected virtual void OnDisable(){
		if (window != null)
		{
			window.SetActive(false);
		}
	}

	protected virtual void Cached(){
		window = gameObject;
		EventDelegate.Add(btnDetail.onClick, OpenWindow);
	}

	public virtual void OpenWindow(){
	}


}
