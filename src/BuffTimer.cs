/*
 * Counts down one buff. StartCount stores the buff and duration and starts the Timer coroutine.
 * Timer subtracts each frame's time until buffTime reaches zero, then calls OnBuffEnd and destroys
 * this component.
 */
using UnityEngine;
using System.Collections;

public delegate void OnTimeEnd();

public class BuffTimer : MonoBehaviour
{
	public float buffTime = 0;

    public float buffTimeOld = 0;

	private BuffBase buffbase;

    private bool isPauseTimer = false;

	public void StartCount(BuffBase buff , float mTime)
	{ 
		buffbase = buff;

	  	buffTime = mTime;

        buffTimeOld = mTime;
	 
		StartCoroutine("Timer");
	}

    public void PauseCount()
    {
        StopCoroutine("Timer");
        isPauseTimer = true;
    }

    public void ContinueCount()
    {
        // The restart is skipped only when the timer is not paused and partway through, with
        // buffTime between zero and its start value.
        if (!isPauseTimer && buffTime < buffTimeOld && buffTime > 0)
        {
            return;
           
        }
        StartCoroutine("Timer");
        isPauseTimer = false;
        
    }

	private IEnumerator  Timer()
    {
        while (buffTime > 0)
        {
            buffTime -= Time.deltaTime;

            yield return null;

        }

        //计时器结束调用外方法
        buffbase.OnBuffEnd();

        //将计时器对象销毁

         Destroy(this);
    }

}
