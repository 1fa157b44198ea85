/*
 * Draws Icon above the player's car. Start measures the car height once, and OnGUI projects the
 * point that far above the car on every GUI event.
 */
using UnityEngine;

public class BuffIcon : MonoBehaviour {
	
	public Texture2D Icon;
	
	private Transform m_CarTrans;
	private float m_SizeY;
	private float m_ScaleY;
	private float m_CarHeight;
	
	void Start () {
		
		m_CarTrans = PlayerManager.GetPlayer().CarBody.transform;
		m_ScaleY = m_CarTrans.localScale.y;
		m_SizeY = m_CarTrans.GetComponentInChildren<BoxCollider>().collider.bounds.size.y;
		m_CarHeight = m_ScaleY * m_SizeY;
	}
	
	void OnGUI()
	{		
		Vector3 cartrans = new Vector3(m_CarTrans.position.x, m_CarTrans.position.y + m_CarHeight, m_CarTrans.position.z);
		Vector3 screenpos = Camera.main.WorldToScreenPoint(cartrans);
		screenpos.z = 0;
		screenpos = new Vector2(screenpos.x, Screen.height - screenpos.y);
		
		Vector2 GUISize = GUI.skin.label.CalcSize(new GUIContent(Icon));	
		// The rect is half the label size and ends at the projected point, e.g. a 64x64 icon draws
		// 32x32 up and to the left of it.
		GUI.DrawTexture(new Rect(screenpos.x - GUISize.x / 2, screenpos.y - GUISize.y / 2, GUISize.x / 2, GUISize.y / 2), Icon);

	}
	

}
