/*
 * Adds RealTime.deltaTime on each isDone call and returns true once the total reaches the
 * duration, then starts counting from zero again.
 */
using UnityEngine;

public class Clock
{
    float time;
    bool done;

    public Clock()
    {
        time = 0;
    }

    public bool isDone(ref float duration)
    {
        time += RealTime.deltaTime;
        done = time >= duration;
        if (done)
            time = 0;
        return done;
    }

    public void Clear()
    {
        time = 0;
    }
}
