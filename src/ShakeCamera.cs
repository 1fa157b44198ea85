/*
 * Shakes one transform up and down for Duration seconds. Awake disables the component, so Update
 * runs only during a shake. Shake switches it on and restarts the timer. When the timer runs out,
 * Update restores the saved position and switches it off again.
 */
using UnityEngine;

public class ShakeCamera : MonoBehaviour
{
    public static ShakeCamera instance;
    public Transform things;
    public float Magnitude = 1.6F;
    public float Duration = 0.3F;

    Vector3 srcPos;
    Vector3 shakePos;

    float past = 0.0f;

    void Awake()
    {
        instance = this;

        enabled = false;
    }

    public void Shake(Transform things)
    {
        if (this.enabled && this.things != null && this.things != things)
            this.things.localPosition = srcPos;
        this.enabled = true;
        past = Duration;

        // The rest position is saved only when the target changes. Shaking the same transform
        // again during a shake keeps its true rest position and doesn't pick up a shaken one.
        if (this.things == null || this.things != things)
        {
            this.things = things;
            srcPos = shakePos = things.localPosition;
        }
    }

    void Update()
    {
        past -= Time.deltaTime;

        // y is replaced by the oscillation, up to plus or minus Magnitude, instead of being added
        // to the rest y, while x and z keep their rest values.
        shakePos.y =  Mathf.Sin(1000 * Time.time) * Magnitude;
        this.things.localPosition = shakePos;

        if (past < 0)
        {
            this.enabled = false;
            this.things.localPosition = srcPos;
        }
    }
}
