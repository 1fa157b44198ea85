/*
 * Weapon screen that displays a render texture while the object tagged Ammunition is active during
 * showing.
 */
using UnityEngine;

public class UIWeapon : UIBase {
	public GameObject CameraObj;
	public RenderTexture Texture;
	public UITexture DisplayTexture;
	public WeaponDescrpition m_WeaponDescrpition;
	private bool flag;

	void Start () {
	}
	
	void Update(){
		if (flag) {
			// Reassigned every frame while the screen is shown.
			DisplayTexture.material.mainTexture = Texture;
		}
	}

	/// <summary>
	/// Must run before OnShow and OnHide, which use the CameraObj found here.
	/// </summary>
	public override void OnLoad(){
		base.OnLoad ();
		m_WeaponDescrpition.OnLoad ();
		CameraObj = GameObject.FindGameObjectWithTag("Ammunition");
		flag = true;
	}
	
	public override void OnShow(){
		base.OnShow ();
		CameraObj.SetActive (true);
		flag = true;
		Tutorial.instance.Enter (this);
	}
	
	public override void OnHide(){
		base.OnHide ();
		CameraObj.SetActive (false);
		flag = false;
		Tutorial.instance.Leave(this);
	}
}
