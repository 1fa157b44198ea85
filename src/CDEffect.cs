/*
 * Radial cooldown mask that empties over duration seconds, then stops and asks StoryManager to
 * refresh conditions.
 */
using UnityEngine;

class CDEffect : MonoBehaviour
{
	public UISprite mask;

	protected float passed;
	public float duration = 1;
	public bool isPlaying { get { return mPlaying; }}
	public float left { get { return duration - passed; } }

	protected bool mPlaying;
	
	void Update()
	{
		if (mPlaying)
		{
			passed += Time.deltaTime;
			// With duration 2, after 0.5 s the fill is 0.75.
			mask.fillAmount = 1 - (passed /duration);

			if (passed >= duration)
			{
				Stop();
				
				Debug.Log("WWWW duration="+duration);
				StoryManager.RefreshCondition();
			}
		}
	}
	
	public void Play()
	{
		mPlaying = true;
	}
	
	public void Stop()
	{
		if(mPlaying){
			mask.fillAmount = 0;
		}
		// Zeroing duration means it must be set again before the next Play.
		passed = duration = 0;
		mPlaying = false;
	}
}
