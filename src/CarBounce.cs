/*
 * Replays a bounce on the car transform when Space is pressed. Awake builds one HOTween tween,
 * paused, and AutoKill(false) keeps it alive after it completes so it can be restarted. Update
 * restarts it only when it is complete or paused, so presses during playback are ignored.
 */
using Holoville.HOTween;
using UnityEngine;

public class CarBounce : MonoBehaviour
{
    public Transform car;

    public float jitterOffset = 0.2f;

    public float duration = 1f;

    public EaseType ease = EaseType.EaseOutBounce;

    private Tweener jitterAnim;

    private void Awake()
    {
        if (this.car == null)
        {
            this.car = base.transform;
        }
        Vector3 vector = this.jitterOffset * Vector3.up;
        // The relative "position" move goes up by jitterOffset and back. For example, 6 Yoyo loops
        // with offset 0.2 give three rises of 0.2, over 6 × duration seconds in total.
        this.jitterAnim = HOTween.To(this.car, this.duration, new TweenParms().AutoKill(false).Prop("position", vector, true).Ease(this.ease).Loops(6, LoopType.Yoyo));
        this.jitterAnim.Pause();
    }

    private void Update()
    {
        bool keyDown = Input.GetKeyDown(KeyCode.Space);
        if (keyDown)
        {
            if (this.jitterAnim.isComplete || this.jitterAnim.isPaused)
            {
                this.jitterAnim.Restart();
            }
        }
    }
}
