using UnityEngine;
using System.Collections;

public class LotteryView: LotteryViewBase
{
    public UIBasicSprite bg;
    bool isFit;

	HScroll scroll;
    public float speed = 10f;
	public float delay = 3f;
    
    float t;
	Task autoScroll;

	void Awake()
	{
		// Negative offset means the background is wider than the panel and has to scroll to show
		// it all.
		int offset = (int)panel.width - bg.width;
		isFit = offset > 0;

		if(!isFit)
		{
			scroll = new HScroll(bg.cachedTransform);
			scroll.offset = offset;
		}
	}

	/// <summary>
	/// The coroutine is started only when no autoScroll task exists; once the task exists it is
	/// resumed instead.
	/// </summary>
	public override void OnEnable ()
	{
		base.OnEnable ();

		if(autoScroll ==null)
		{
			if(!isFit)
			{
				autoScroll = new Task(Scrolling());
			}
		}
		else
		{
            autoScroll.Unpause();
		}
	}

	public override void OnDisable ()
	{
		if(autoScroll != null)
			autoScroll.Pause();
	}

	IEnumerator Scrolling()
	{
		while(true)
		{
			// PingPong keeps t between 0 and 1, sweeping the background back and forth once a
			// second.
			t = Mathf.PingPong(Time.time,1);
			
			scroll.Update(t);
			
			yield return new WaitForEndOfFrame();
		}
	}
}
