/*
 * Keeps a health bar for one monster: Start instantiates it hidden under this object and starts a
 * loop that hides it every 0.05 s unless a recent hit is flagged. ShowHpProgessBar reveals it,
 * writes HP/MaxHP, and restarts a one-second timer that clears the flag, so the bar disappears
 * about a second after the last hit.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 怪物生命条
/// </summary>
public class MonsterHp : MonoBehaviour {

	public MonsterObject monsterObject;
	private GameObject hpProgressBar;
	private UIProgressBar uiProgressBar;

	/// <summary>
	/// Set by ShowHpProgessBar and cleared one second later by DoHideHpProgessBar;
	/// CheckHpProgessBar hides the bar whenever it is false.
	/// </summary>
	bool m_isHurt;
	
	private void Start(){

		LoadHpProgessBar();
		StartCoroutine(CheckHpProgessBar());
	}

	/// <summary>
	/// 加载UI生命条
	/// </summary>
	private void LoadHpProgessBar(){
		//加载血条
		hpProgressBar = Instantiate(Resources.Load("UI/Game/CarHp")) as GameObject;
		hpProgressBar.transform.parent = transform;
		hpProgressBar.transform.localPosition = Vector3.zero;
		hpProgressBar.transform.localScale = Vector3.one;

		if (hpProgressBar == null) {
			Debug.LogError("Load CarHp Failed！");
			return;
		}
		
		//取得UI生命条
		uiProgressBar = hpProgressBar.GetComponentInChildren<UIProgressBar> ();
		//隐藏UI生命条
		hpProgressBar.SetActive(false);
	}

	/// <summary>
	/// 开启UI生命条
	/// </summary>
	public void ShowHpProgessBar(){
		if( hpProgressBar ){
			//显示UI生命条
			hpProgressBar.SetActive(true);
			
			// The cast forces a fractional ratio, e.g. HP 30 of MaxHP 120 gives 0.25.
			float value = (float)monsterObject.HP / monsterObject.MaxHP;

			uiProgressBar.value = value;
			
			//设置血量减少显示
			m_isHurt = true;
			// String-based stop and start lets each new hit cancel the pending timer, so repeated
			// hits keep the bar visible.
			StopCoroutine("DoHideHpProgessBar");
			StartCoroutine("DoHideHpProgessBar");
		}
	}
	
	/// <summary>
	/// 隐藏UI生命条
	/// </summary>
	public void HideHpProgessBar(){
		if( hpProgressBar ){
			hpProgressBar.SetActive(false);
		}
	}
	
	/// <summary>
	/// 延迟隐藏UI生命条
	/// </summary>
	private IEnumerator DoHideHpProgessBar(){
		yield return new WaitForSeconds(1);
		m_isHurt = false;
	}
	
	/// <summary>
	/// 根据血量减少显示隐藏/显示UI生命条
	/// </summary>
	public IEnumerator CheckHpProgessBar(){
		while(true){
			if(!m_isHurt){
				HideHpProgessBar();
			}
			yield return new WaitForSeconds(0.05f);
		}
	}
}
