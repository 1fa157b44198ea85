/*
 * Dispatches a pickup to its effect. DoPropEvent reads the PickUpHandleType from the collided
 * object's PropObject and wraps it in a PropCollision whose state starts at CoinCollision. Each
 * state runs its effect when the type matches; otherwise it swaps in the next state and calls
 * DoHandle again. The order is Coin, RangeBox, AddTime, EnergyBox, FinishLine, Accelerate, Chest,
 * Recover, Gas, Nitrogen, SpLevel, and a type matching none of them does nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PropEvent
{
    private static GameObject m_GatCoinFx;

    /// <summary>
    /// 一次性道具拾取奖励
    /// </summary>
    public static List<int> PropGatList = new List<int>();


    public static void ReleasePropGatDict()
    {
        PropGatList.Clear();
    }

    public static void DoPropEvent(GameObject pCollision)
    {
        // GetComponent returns null when the object lacks PropObject, and reading Type then
        // throws.
        PickUpHandleType type = pCollision.GetComponent<PropObject>().Type;
        PropCollision proc = new PropCollision();
        // Handle must be set and SetCollision called before DoHandle, since the states compare
        // Handle and read the stored object.
        proc.Handle = type;
        proc.SetCollision(pCollision);
        proc.DoHandle();
    }
}
public class AccelerateCollision : PropCollisionState
{
    public AccelerateCollision() { }
    public override void DoHandle(PropCollision c)
    {
        // Each matched state builds a fresh effect object for the pickup and passes it the
        // collided object.
        if (c.Handle == PickUpHandleType.Accelerating)
        {
            AccelerateEffect acce =
                new AccelerateEffect();
            // collision is this state's own copy, filled by PropCollision.SetState before the
            // recursive DoHandle.
            acce.Excute(collision.gameObject);
        }
        else
        {
            c.SetState(new ChestCollision());
            // Each miss recurses one level deeper, so an unmatched type passes through all eleven
            // states.
            c.DoHandle();
        }
    }
}
public class AddTimeCollision : PropCollisionState
{
    public AddTimeCollision() { }
    public override void DoHandle(PropCollision c)
    {
        if (c.Handle == PickUpHandleType.AddTime)
        {
            AddTimeEffect a = new AddTimeEffect();
            a.Excute(collision.gameObject);
        }
        else
        {
            c.SetState(new EnergyBoxCollision());
            c.DoHandle();
        }
    }
}
public class ChestCollision : PropCollisionState
{
    public ChestCollision() { }
    public override void DoHandle(PropCollision c)
    {
        if (c.Handle == PickUpHandleType.Chest)
        {
            ChestEffect a = new ChestEffect();
            a.Excute(collision.gameObject);
        }
        else
        {
            c.SetState(new RecoverCollision());
            c.DoHandle();
        }
    }

}
public class CoinCollision : PropCollisionState
{
    public CoinCollision() { }
    public override void DoHandle(PropCollision c)
    {
        if (c.Handle == PickUpHandleType.Coin)
        {
            CoinEffect effect = new CoinEffect();
            effect.Excute(collision.gameObject);
        }
        else
        {
            c.SetState(new RangeBoxCollision());
            c.DoHandle();
        }
    }

}
public class EnergyBoxCollision : PropCollisionState
{
    public EnergyBoxCollision() { }
    public override void DoHandle(PropCollision c)
    {
        if (c.Handle == PickUpHandleType.EnergyBox)
        {
            EnergyBoxEffect eng = new EnergyBoxEffect();
            eng.Excute(collision.gameObject);
        }
        else
        {
            c.SetState(new FinishLineCollision());
            c.DoHandle();
        }
    }
}
public class FinishLineCollision : PropCollisionState
{
    public FinishLineCollision() { }
    public override void DoHandle(PropCollision c)
    {
        if (c.Handle == PickUpHandleType.FinishLine)
        {
            FinishLineEffect f = new FinishLineEffect();
            f.Excute(collision.gameObject);
        }
        else
        {
            c.SetState(new AccelerateCollision());
            c.DoHandle();
        }
    }
}
public class GasCollision : PropCollisionState
{
    public GasCollision() { }
    public override void DoHandle(PropCollision c)
    {
        if (c.Handle == PickUpHandleType.Gas)
        {
            GasEffect g = new GasEffect();
            g.Excute(collision.gameObject);
        }
        else
        {
            c.SetState(new NitrogenCollision());
            c.DoHandle();
        }
    }
}
public class NitrogenCollision : PropCollisionState
{
    public NitrogenCollision() { }
    public override void DoHandle(PropCollision c)
    {
        if (c.Handle == PickUpHandleType.Nitrogen)
        {
            NitrogenEffect ne = new NitrogenEffect();
            ne.Excute(collision.gameObject);
        }
        else
        {
            c.SetState(new SpLevelCollision());
            c.DoHandle();
        }
    }
}
public class PropCollision
{
    private PropCollisionState current;

    public PropCollision()
    {
        // CoinCollision is the entry state, so coins are matched first and take the shortest path.
        current = new CoinCollision();
    }
    private PickUpHandleType handle;
    public PickUpHandleType Handle
    {
        get { return handle; }
        set { handle = value; }
    }

    private GameObject collision;

    public GameObject Collision
    {
        get { return collision; }
        set { collision = value; }
    }

    public void SetCollision(GameObject c)
    {
        collision = c;
        current.SetCollision(collision);
    }

    public void SetState(PropCollisionState s)
    {
        current = s;
        // The new state receives the same object so its effect can act on it.
        current.SetCollision(collision);
    }

    public void DoHandle()
    {
        // Runs the current state, which may replace itself through SetState before this returns;
        // afterwards the current state is the last one tried.
        current.DoHandle(this);
    }
}
public abstract class PropCollisionState
{
    /// <summary>
    /// Set only through SetCollision; states created by SetState receive it there.
    /// </summary>
    public GameObject collision;

    public abstract void DoHandle(PropCollision c);

    public void SetCollision(GameObject c)
    {
        this.collision = c;
    }
}
public class RangeBoxCollision : PropCollisionState
{
    public RangeBoxCollision() { }
    public override void DoHandle(PropCollision c)
    {
        if (c.Handle == PickUpHandleType.RangeBox)
        {
            RangeBoxEffect r = new RangeBoxEffect();
            r.Excute(collision.gameObject);
        }
        else
        {
            c.SetState(new AddTimeCollision());
            c.DoHandle();
        }
    }
}
public class RecoverCollision : PropCollisionState
{
    public RecoverCollision() { }
    public override void DoHandle(PropCollision c)
    {
        if (c.Handle == PickUpHandleType.Recover)
        {
            RecoverEffect r = new RecoverEffect();
            r.Excute(collision.gameObject);
        }
        else
        {
            c.SetState(new GasCollision());
            c.DoHandle();
        }
    }
}
public class SpLevelCollision : PropCollisionState
{
    public SpLevelCollision() { }
    public override void DoHandle(PropCollision c)
    {
        // Last state in the chain: with no else branch, an unmatched type ends here without any
        // effect.
        if (c.Handle == PickUpHandleType.SpLevel)
        {
            SpecialLevelEffect s = new SpecialLevelEffect();
            s.Excute(collision.gameObject);
        }

    }
}
