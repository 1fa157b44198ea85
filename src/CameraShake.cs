/*
 * Jitters the GameObject around the pose it had when Shake was called, shrinking the jitter each
 * frame until it reaches zero, then runs an optional end callback. Shake only records state;
 * Update does the work every frame.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    private Vector3 originPosition;
    private Quaternion originRotation;
    private float shake_decay;
    private float shake_intensity;
    private TimerEndHandle shake_end;
    void Update()
    {
        if (shake_intensity > 0)
        {
            transform.position = originPosition + Random.insideUnitSphere * shake_intensity;
            // Each quaternion component is offset by up to 0.2 times the intensity, so at 0.24 by
            // at most 0.048.
            transform.rotation = new Quaternion(
             originRotation.x + Random.Range(-shake_intensity, shake_intensity) * .2f,
             originRotation.y + Random.Range(-shake_intensity, shake_intensity) * .2f,
             originRotation.z + Random.Range(-shake_intensity, shake_intensity) * .2f,
             originRotation.w + Random.Range(-shake_intensity, shake_intensity) * .2f);

            // Decay is subtracted once per frame, not scaled by Time.deltaTime, so duration
            // depends on frame rate: with 0.24 and 0.01 the shake lasts about 24 frames.
            shake_intensity -= shake_decay;
        }
        else if (shake_end != null)
        {
            // The shake is over: its end handle runs once.
            TimerEndHandle end = shake_end;
            // Clearing the field before invoking means a Shake started from inside the callback
            // keeps its new end handle rather than having it wiped.
            shake_end = null;
            end();
        }
    }
    public void Shake(float intensity, float decay, TimerEndHandle end = null)
    {
        originPosition = transform.position;
        originRotation = transform.rotation;
        shake_intensity = intensity;
        shake_decay = decay;
        shake_end = end;
    }
}
