/*
 * Base for buff effects: OnStart applies an effect and OnEnd undoes it.
 */
using UnityEngine;

public abstract class BuffEffect
{
    public abstract void OnStart();

    public abstract void OnEnd();
}
