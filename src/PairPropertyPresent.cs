/*
 * Fills a grid with head/body label rows, reusing rows between calls: new rows are made from the
 * prefab only when entries outnumber existing rows, surplus rows are hidden rather than destroyed,
 * and the grid is repositioned at the end.
 */
using System.Collections.Generic;
using UnityEngine;

public class PairPropertyPresent : MonoBehaviour
{
	public GameObject propertyPrefab;
	public UIGrid grid;
	List<Property> properties;

	public void Show (ShuXing[] datas)
	{
		if (properties == null) {
			properties = new List<Property> ();
		}

		// Zero or negative when there are already enough rows, so nothing is added.
		int diff = datas.Length - properties.Count;
		for (int i = 0; i < diff; i++) {
			GameObject instance = NGUITools.AddChild (grid.gameObject, propertyPrefab);
			Property p = new Property (instance);
			properties.Add (p);
		}
		bool tmp = false;
		for (int i = 0; i < properties.Count; i++) {
			tmp = i < datas.Length;
			properties [i].isVisible = tmp;
			if (tmp) {
				properties [i].Set (datas [i]);
			}
		}

		grid.Reposition ();	
	}

	public class Property
	{
		public UILabel lbHead;
		public UILabel lbBody;
		GameObject obj;

		public Property (GameObject instance)
		{
			obj = instance;
			lbHead = instance.GetComponent<UILabel> ();
			// Expects the head label on the prefab root and the body label on its first child.
			lbBody = instance.transform.GetChild (0).GetComponent<UILabel> ();
		}

		public void Set (ShuXing info)
		{
			lbHead.text = info.head;
			lbBody.text = info.body;
		}

		public bool isVisible {
			set {
				obj.SetActive (value);
			}
		}
	}
}
