/*
 * Room slot for a BuffCD: clearing hides the buff before releasing it, and occupying records the
 * slot index on the buff.
 */
using UnityEngine;

public class BuffRoom : Room<BuffCD>
{
	public BuffRoom(int index, Vector3 pos) : base(index, pos)
	{}
	
    public override void Clear()
    {
        hook.Clear();
        base.Clear();
    }

    public override void OccupyBy(BuffCD instance)
    {
        base.OccupyBy(instance);
        instance.room = index;
    }
}
