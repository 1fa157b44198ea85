/*
 * Loads a named LifeBar part through GamePartLoad and ticks it every frame. OnShowTime also begins
 * it with the given seconds.
 */
using UnityEngine;

public class HPBarManager : MonoBehaviour {

	public GamePartLoad loader;
	[HideInInspector]public LifeBar bar;

	public void Load (string pattern) {
		bool isLoad = loader.Load(pattern);
		if (isLoad)
		{
			bar = loader.loaded.GetComponent<LifeBar>();
		}
	}

	public void OnShowRanYou() {
		Load("RanYou");
	}

	public void OnShowTime(int secs) {
		Load("Time");
		bar.Begin(secs);
	}

	void Update(){
		if (bar != null)
		{
			bar.Update();
		}
	}


}
