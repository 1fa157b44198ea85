/*
 * Drives a coin pickup. While enabled outside special sections it spins by code. When the magnet
 * buff is active, contact with the player pulls it in. Recycle restores the collider before
 * handing the coin back to the base class.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CoinBehavior : PropBehaviour
{
    private Animator m_Animator;

    private void OnEnable()
    {
        m_Animator = GetComponent<Animator>();
        // The animator is switched off in both branches, so only the Rotate coroutine differs;
        // stopping it by name works because it is also started by name below.
        if (SectionMgr.inSpecial)
        {
            StopCoroutine("Rotate");
            if (m_Animator)
            {
                m_Animator.enabled = false;
            }
        }
        else
        {
            if (m_Animator)
            {
                m_Animator.enabled = false;
            }
            StartCoroutine("Rotate");
        }
    }
    public override void OnTriggerEnter(Collider pCollision)
    {
        base.OnTriggerEnter(pCollision);
    }
    void OnCollisionEnter(Collision pCollision)
    {
        if (BuffManager.Instnace.isMagnet && pCollision.gameObject.GetComponentInParent<PlayerEvent>() != null)
        {
            Attract();
        }
    }
    /// <summary>
    /// 吸铁石吸取
    /// </summary>
    public override void Attract()
    {
        if (gameObject.activeSelf)
        {
            base.Attract();
        }
    }
    /// <summary>
    /// 路线完结时执行方法
    /// </summary>
    public override void OnFinish()
    {
        base.OnFinish();
        // With the magnet active, the coin is left in place when its route ends instead of being
        // recycled.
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
        m_PropCollider = gameObject.GetComponent<SphereCollider>();
    }

    public override void Recycle()
    {
        // Reset runs first so the collider is re-enabled and SetProp fetches it again before the
        // base recycle and OnStop.
        Reset();
        base.Recycle();
        OnStop();
    }
    public override void Reset()
    {
        if (m_PropCollider)
        {
            m_PropCollider.enabled = true;
        }
        SetProp();
    }
    IEnumerator Rotate()
    {
        while (true)
        {
            yield return null;
            // Turns 5 degrees around Y once per frame until the coroutine is stopped.
            transform.Rotate(0, 5, 0);
        }
    }
}
