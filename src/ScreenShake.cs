/*
 * While isshakeCamera is set and shakeTime is positive, offsets the camera viewport by up to
 * ±shakeDelta about 20 times a second. When the time runs out it restores the full viewport,
 * clears the flag, and resets shakeTime to 1 and shakeDelta to 0.005.
 */
using UnityEngine;

public class ScreenShake : MonoBehaviour {

    public Camera cam;
    public float shakeTime = 0f;
    private float fps = 20;
    private float frameTime = 0f;
    public float shakeDelta = 0.05f;
	public static bool isshakeCamera = false;

	void Start () {
            fps = 20;
            frameTime = 0.03f;
            shakeDelta = 0.03f;
    }
	
	void Update () {
		if (isshakeCamera) 
		{
			if (shakeTime > 0)
			{
				shakeTime -= Time.deltaTime;
				if (shakeTime <= 0)
				{
					cam.rect = new Rect(0, 0, 1, 1);
					isshakeCamera = false;
					shakeTime = 1;
					fps = 20;
					frameTime = 0.03f;
					shakeDelta = 0.005f;
				}
				else
				{
					frameTime += Time.deltaTime;

					if (frameTime > 1.0 / fps)
					{
						frameTime = 0;
						cam.rect = new Rect(shakeDelta * (-1 + 2f * Random.value), shakeDelta * (-1 + 2f * Random.value), 1, 1);
					}
				}
			}
		}
	}
}
