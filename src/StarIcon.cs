/*
 * Fills unassigned sprite and CupStatus references from this GameObject and its children on Awake.
 */
using UnityEngine;

public class StarIcon : MonoBehaviour {

	public UISprite imgContent;
	public CupStatus status;

	void Awake(){
		if (imgContent == null)
		{
			imgContent = gameObject.GetComponent<UISprite>();
		}
		if (status == null)
		{
			status = gameObject.GetComponentInChildren<CupStatus>();
		}
	}
}
