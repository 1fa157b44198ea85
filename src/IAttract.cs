/*
 * Pulls pickups toward the player's car. When a trigger named magnet enters, Attract parents the
 * object to the car body, disables its sphere collider and starts a coroutine that steps it toward
 * the body. On arrival, OnFinish plays the pickup's effect if the magnet buff is still active. The
 * methods are virtual so subclasses can replace steps.
 */
using UnityEngine;
using System.Collections;

public class IAttract : MonoBehaviour
{
    public GameObject m_CarModel = null;

    public PropObject m_PropObject = null;
    public SphereCollider m_PropCollider = null;

    public IAttract()
    { 

    }

    public virtual void OnTriggerEnter(Collider pCollision)
    {
        // Only a collider named exactly magnet starts the pull, which matches the trigger object
        // the Magnet buff creates.
        string mColName = pCollision.collider.name;
        if (mColName.Equals("magnet"))
        {
            Attract();
        }
    }
 
    public virtual void  Attract()
    {
        m_CarModel = PlayerManager.GetPlayer().CarBody;
        if (m_CarModel == null)
        {
            return;
        }

        // While parented to the car, the pickup moves along with the car as it closes in.
        transform.parent = m_CarModel.transform;

        if (m_PropCollider)
        {
            m_PropCollider.enabled = false;
        }

        StartCoroutine("OnAttract");
    }

    IEnumerator OnAttract()
    {
        // Each step moves at most 50 units per second of frame time, for example 0.5 in a 0.01 s
        // frame. MoveTowards lands exactly on the target once it is within reach, which ends the
        // loop.
        while (transform.position != m_CarModel.transform.position)
        {
            transform.position = Vector3.MoveTowards(transform.position, m_CarModel.transform.position, Time.deltaTime * 50f);
            yield return new WaitForSeconds(0.01f);
        }

        OnFinish();
    }

    public virtual void OnFinish()
    {
        // The effect plays only if isMagnet is still true on arrival; otherwise the pickup just
        // stays on the car.
        if (BuffManager.Instnace.isMagnet)
        {
            PlayEffect();
        }
    }

    public virtual void OnStop()
    {
        StopCoroutine("OnAttract");
    }
    
    private void PlayEffect()
    {
        m_PropObject = GetComponent<PropObject>();
        if (m_PropObject == null)
        {
            return;
        }

        // Each pickup type runs its own effect object on this GameObject, and types not listed do
        // nothing.
        switch (m_PropObject.Type)
        { 
            case PickUpHandleType.Chest:
                ChestEffect mChestEffect = new ChestEffect();
                mChestEffect.Excute(gameObject);
                break;
            case PickUpHandleType.Coin:
                CoinEffect mCoinEffect = new CoinEffect();
                mCoinEffect.Excute(gameObject);
                break;
            case PickUpHandleType.EnergyBox:
                EnergyBoxEffect mEnergyBoxEffect = new EnergyBoxEffect();
                mEnergyBoxEffect.Excute(gameObject);
                break;
            case PickUpHandleType.Nitrogen:
                NitrogenEffect mNitrogenEffect = new NitrogenEffect();
                mNitrogenEffect.Excute(gameObject);
                break;
            case PickUpHandleType.RangeBox:
                RangeBoxEffect mRangeBoxEffect = new RangeBoxEffect();
                mRangeBoxEffect.Excute(gameObject);
                break;
            case PickUpHandleType.Recover:
                RecoverEffect mRecoverEffect = new RecoverEffect();
                mRecoverEffect.Excute(gameObject);
                break;
            case PickUpHandleType.SpLevel:
                SpecialLevelEffect mSpecialLevelEffect = new SpecialLevelEffect();
                mSpecialLevelEffect.Excute(gameObject);
                break;
        }

    }
}
