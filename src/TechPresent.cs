/*
 * Presents a character from table data. Load reads the TechGirl row's buff time, sound id and bust
 * sprite. Play restarts the tween, plays the sound and schedules the reverse tween; Disabled stops
 * both.
 */
using UnityEngine;

public class TechPresent : MonoBehaviour {

	public float presentTime = 2.5f;
	public UISprite imgRole;
	public GameObject group;
	
	private UITweener tween;
	private int seID;
	private float inTime;
	private float bgDefVolume;
	/// <summary>
	/// 等待上场动画之前
	/// </summary>
	private vp_Timer.Handle wait;
	/// <summary>
	/// 等待下场动画之前
	/// </summary>
	private vp_Timer.Handle back;

	public void Load(int id)
	{
		// The first Load caches the tween, its duration and both timer handles.
		if (tween == null)
		{
			tween = GetComponent<UITweener>();
			inTime = tween.duration;
			wait = new vp_Timer.Handle();
			back = new vp_Timer.Handle();
		}
		var techData =  CsvTable<TechGirl>.GetRow(id);
		var buffTime = CsvTable<Buff>.GetRow(techData.BuffID).BuffTime;
		// Shortens presentTime to leave room for the entry tween. For example, a buff time of 2
		// with a 0.5 tween gives 1.5.
		if (presentTime >= buffTime)
		{
			presentTime = buffTime - inTime;
		}
		seID = techData.SE;
		
		var img = CsvTable<Img>.GetRow(techData.BustID).Name;
		imgRole.spriteName = img;
	}

	public void Play()
	{
		SEBelt.instance.Play(seID, Config.BgMusic, 0);

		tween.tweenFactor = 0;
		tween.PlayForward();
		
		Wait();
	}
	
	void Wait()
	{
		SEBelt.instance.Play(seID, 0, 0);
		// Scheduled on the back handle after SEBelt's time, so Disabled can cancel it.
		vp_Timer.In(SEBelt.instance.time, Back, back);	
	}

	void Back() {
		tween.PlayReverse();
	}

	public void Disabled(){
		if (tween != null)
		{
			tween.enabled = false;
		}
		if (wait != null)
		{	
			wait.Cancel();
		}
		if (back != null)
		{
			back.Cancel();
		}
	}
}
