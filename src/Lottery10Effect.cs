/*
 * Ticks a chest shake every frame; Play enables it for a given duration and Stop halts it.
 */
using UnityEngine;

public class Lottery10Effect : MonoBehaviour
{
	public GameObject chest;

	public ChestShake shake;

	void Awake()
	{
		shake = new ChestShake(chest.transform, 2147483647f, 5);
    }

    public void Play(float duration)
    {
        shake.enabled = true;
        shake.Duration = duration;
    }

    public void Stop()
    {
        shake.Stop();
    }

	void Update()
	{
		shake.Update();
	}
}
