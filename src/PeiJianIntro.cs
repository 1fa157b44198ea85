/*
 * Toggles a description panel for a part type. Calling Show again with the type of the open panel
 * closes it; otherwise the panel moves to x + 50, shows the text and opens. The detail button is
 * hooked up once, on the first Show, and switches to the PeiJian screen.
 */
using UnityEngine;

public class PeiJianIntro : MonoBehaviour
{
	public UILabel desLabel;
	public UIButton btnDetail;

	Transform trans;
	GameObject window;
	PeiJianType type;

	public void Show (PeiJianType type, float x, string info)
	{
		if (window == null) {
			window = this.gameObject;
			trans = window.transform;
			EventDelegate.Add (btnDetail.onClick, OpenWindow);
		}

		bool isSameSlotTheSame = window.activeSelf && this.type == type;
		if (isSameSlotTheSame) {
			window.SetActive (!isSameSlotTheSame);
			return;
		}

		this.type = type;
		Vector3 pos = trans.localPosition;
		pos.x = x + 50;
		trans.localPosition = pos;

		desLabel.text = info;

		window.SetActive (true);
	}

	void OnDisable ()
	{
		window.SetActive (false);
	}

	public void OpenWindow ()
	{
		UIChange.instance.ChangeTo ("PeiJian");
	}
}
