/*
 * Draws one indicator dot per saved weapon. On a Rechange event it highlights the picked weapon's
 * dot and turns the previous one back down.
 */
using UnityEngine;

public class WeaponIndex : UIWeaponEvent {
	public GameObject IndexPrefab;
	private GameObject[] m_IndexObjArray;
	private PointBehavior[] m_PointBehavior;
	private int m_CurrentIndex;
	void Awake(){
		Init ();
		AddEventHandler("Rechange", RechangeWeapon);
		// -1 means that no dot is highlighted yet.
		m_CurrentIndex = -1;
		LoadIndexPrefab ();
	}
	
	private void LoadIndexPrefab(){
		int num = Save.GetWeaponSaveData().WeaponUserDataDict.Count;
		m_IndexObjArray = new GameObject[num];
		m_PointBehavior = new PointBehavior[num];
		float offsetX = 0f;
		for (int i = 0; i < num; i++) {
			m_IndexObjArray[i] = Instantiate(IndexPrefab) as GameObject;
			m_IndexObjArray[i].transform.parent = this.transform;
			m_IndexObjArray[i].transform.localScale = Vector3.one;
			m_IndexObjArray[i].transform.localPosition = new Vector3(offsetX,0,0);
			m_PointBehavior[i] = m_IndexObjArray[i].GetComponent<PointBehavior>();
			if(m_PointBehavior[i]){
				m_PointBehavior[i].ShowDown();
			} 
			// Dots are spaced 21.5 units apart along local x, so the third one sits at 43.
			offsetX += 21.5f;
		}
	}

	public override void RechangeWeapon(object sender, EventArgsData e){
		if (m_CurrentIndex != -1) {
			if(m_PointBehavior[m_CurrentIndex])
			    m_PointBehavior[m_CurrentIndex].ShowDown();
		}
		// Args[2] carries the dot index, which must be below the saved weapon count used to size
		// the arrays.
		int index = (int)e.Args [2];
		if (m_PointBehavior[index]) {
			if(m_PointBehavior[index])
			   m_PointBehavior[index].ShowUp();
			m_CurrentIndex = index;
		}
	}
}
