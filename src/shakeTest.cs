/*
 * Shakes the object by re-randomizing its local offset every frame.
 */
using UnityEngine;

public class shakeTest : MonoBehaviour
{
    private Vector3 deltaPos = Vector3.zero;

    void Start()
    {
    }

    void Update()
    {
        // The last frame's offset is removed first, so the shake never drifts.
        transform.localPosition -= deltaPos;
        deltaPos = Random.insideUnitSphere / 3f;
        transform.localPosition += deltaPos;
    }
}
