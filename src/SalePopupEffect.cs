/*
 * Waits effectDelay seconds after being enabled, then starts an endless yoyo scale bounce on song.
 * It then plays the flash particles at each widget's bottom edge in turn, moving to the next point
 * every flashDuration seconds. The flash points are worked out from widgets only on the first
 * Begin.
 */
using UnityEngine;
using Holoville.HOTween;

class SalePopupEffect : MonoBehaviour
{
	public Transform song;
	public ParticleSystem flash;
	Transform flashTrans;
	public UIWidget[] widgets;
    Vector3[] flashPoints;
    float next;
    int index;

    public float songBounceTime = 2;
    public float flashDuration = 1;
    public float effectDelay = 3;
    float past;
    Tweener songPopAnim;
    bool isEnable;

    void Begin()
    {
        if(flashTrans == null)
        {
            flashTrans = flash.transform;
            flashPoints = new Vector3[widgets.Length];

            float z = flash.transform.localPosition.z;
            for(int i = 0; i < flashPoints.Length; i++)
            {
                flashPoints[i] = widgets[i].transform.localPosition;
                // Moves the point down by half the widget's height, so y 10 with a height of 40
                // gives y -10. z keeps the flash's own depth.
                flashPoints[i] += (widgets[i].height / 2) * Vector3.down;

                flashPoints[i].z = z;
            }
            // Once flashTrans is set, this block never runs again, so widgets is no longer needed.
            widgets = null; 
        }

        songPopAnim = HOTween.To(song, songBounceTime, new TweenParms().Ease(EaseType.EaseInOutSine).Prop("localScale",Vector3.one * 1.2f).Loops(-1,LoopType.Yoyo).AutoKill(false));
    }

    public void OnEnable()
    {
       
        // Each enable restarts the delay. OnDisable kills the tween and clears isEnable, so Begin
        // runs again after the next delay.
        past = effectDelay;
    }

    public void OnDisable()
    {
        isEnable = false;
        if (songPopAnim != null)
        {
            songPopAnim.Kill();
            songPopAnim = null;

        }
    }

    void Update()
    {
        if (past > 0)
            past -= Time.deltaTime;
        else
        {
            if(!isEnable)
            {
                isEnable = true;
                Begin();
            }
            if(Time.time > next)
            {
                next = Time.time + flashDuration;
                
                flashTrans.localPosition = flashPoints[index];
                flash.Play(true);
                index++;
                // Wraps back to the first point after the last one.
                index %= flashPoints.Length;
            }
        }
    }
}
