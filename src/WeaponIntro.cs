/*
 * Detail window showing a weapon's attack and fire rate. Flip toggles it, caching the window first
 * if needed, and the detail button switches the UI to the Weapon screen.
 */
using UnityEngine;

public class WeaponIntro : IntroWindow {

	private const string format = "攻击力 {0}\n 射速  {1}";
	public UILabel description;

	public void Load(){
		Cached();
	}

	public void Show(int atk, int fireInterval){
		description.text = string.Format(format, atk, fireInterval);
	}

	public override void OpenWindow(){
		base.OpenWindow();
		UIChange.instance.ChangeTo("Weapon");
	}

	public void Flip(){
		if (window == null)
		{
			Cached();
		}
		window.SetActive(!window.activeSelf);
	}
}
