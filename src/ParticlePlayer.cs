/*
 * Plays or stops a set of particle systems and can destroy its own GameObject after they finish.
 * With autoDestroy set, Awake raises duration to the longest child lifetime plus delay and
 * schedules Destroy through vp_Timer. Each Play(true) schedules another one.
 */
using UnityEngine;

public class ParticlePlayer : MonoBehaviour
{
    public ParticleSystem[] particles;
    public float duration;
    public bool autoDestroy = false;

    void Awake()
    {
        if (autoDestroy)
        {
            ParticleSystem[] systems = gameObject.GetComponentsInChildren<ParticleSystem>(true);

            float temp;
            foreach (ParticleSystem item in systems)
            {
                // Duration only grows here. If child systems give 2.5 and 1.0 and the inspector
                // value is 2, it becomes 2.5, while a larger inspector value is kept.
                temp = item.startLifetime + item.startDelay;
                //让播放时间为最大的那个
                if (temp >= duration)
                {
                    duration = temp;
                }
            }

            vp_Timer.In(duration, Destroy);
        }
    }

    public void Play(bool value)
    {
        for (int i = 0; i < particles.Length; i++)
        {
            if (value)
            {
                particles[i].Play(true);
            }
            else
            {
                particles[i].Stop(true);
            }
        }

        // Stopping schedules nothing, and any destroy timer already running stays in place.
        if (value && autoDestroy)
        {
            vp_Timer.In(duration, Destroy);
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            Play(true);
        }
    }

    public void Destroy()
    {
        UnityEngine.Object.Destroy(gameObject);
    }
}
