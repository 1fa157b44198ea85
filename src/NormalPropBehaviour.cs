/*
 * Handles ordinary props. Trigger entry is passed to the base only when the table allows
 * attraction, and after the base finish the prop is recycled unless a magnet buff is active.
 */
using UnityEngine;

public class NormalPropBehaviour : PropBehaviour
{
    private BoxCollider m_BoxCollider;
    private SphereCollider m_SphereCollider;

    public override void OnTriggerEnter(Collider pCollision)
    {
        if (CanAttract)
            base.OnTriggerEnter(pCollision);
    }
    public override void Attract()
    {
        if (this.gameObject.activeSelf)
        {
            base.Attract();
        }
    }
    public override void OnFinish()
    {
        base.OnFinish();
        if (!BuffManager.Instnace.isMagnet)
        {
            Recycle();
        }
    }
    public override void OnStop()
    {
        base.OnStop();
    }

    public override void SetProp()
    {
        base.SetProp();
        m_BoxCollider = GetComponent<BoxCollider>();
        m_SphereCollider = GetComponent<SphereCollider>();
    }

    public override void Recycle()
    {
        Reset();
        base.Recycle();
        OnStop();
    }

    /// <summary>
    /// SetProp runs again to reread the colliders. The box collider is re-enabled if present,
    /// otherwise the sphere one.
    /// </summary>
    public override void Reset()
    {
        SetProp();
        if(m_BoxCollider != null)
        {
            m_BoxCollider.enabled = true;
        }
        else if(m_SphereCollider != null)
        {
            m_SphereCollider.enabled = true;
        }
    }
}
