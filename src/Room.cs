/*
 * A fixed slot at a local position holding at most one component. OccupyBy places the component on
 * the slot at once. SwitchRoom takes the other slot's occupant, tweens it here over 0.3 seconds
 * and empties the other slot.
 */
using UnityEngine;

public class Room<T>where T:UnityEngine.MonoBehaviour
{
    public T hook;
    public Vector3 pos;

    public int index { get; private set; }

    public bool isEmpty { get { return null == hook; } }

    public Room(int index, Vector3 pos)
    {
        this.index = index;
        this.pos = pos;
    }

    public virtual void Clear()
    {
        hook = null;
    }

    public void SwitchRoom(Room<T> other)
    {
        hook = other.hook;
        Holoville.HOTween.HOTween.To(hook.transform, 0.3f, "localPosition", pos);
        other.hook = null;
    }

    public virtual void OccupyBy(T instance)
    {
        hook = instance;
        instance.transform.localPosition = pos;
    }
}
