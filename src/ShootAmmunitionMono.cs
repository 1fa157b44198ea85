/*
 * Base class for weapon behaviours. It holds the ammunition data, the fire and effect points, and
 * the car body that Init finds. Shoot, StopShoot and ShowFireFx are empty virtual methods for
 * subclasses to fill in.
 */
using UnityEngine;

public class ShootAmmunitionMono:MonoBehaviour
{
    public AmmunitionData ammunitionData;

    public Transform Transform;//绑定枪的节点

    private Transform firePoint;

    public Transform FirePoint
    {
        set
        {
            firePoint = value;
        }
        get
        {
            return firePoint;
        }
    }

    private Transform fireFxPoint;

    public Transform FireFxPoint
    {
        set
        {
            fireFxPoint = value;
        }
        get
        {
            return fireFxPoint;
        }
    }

    public Transform CarBody;

    public FxLoder m_FxLoder;

    public virtual void Init()
    {
        Transform = transform;
        // FirePoint must be set before Init; the body is looked up as the child "Body" two levels
        // above it.
        CarBody = firePoint.parent.parent.FindChild("Body");
    }

    public virtual void Shoot()
    {
    }

    public virtual void StopShoot()
    {

    }

    public virtual void ShowFireFx()
    {
    }
    
    public void FollowCarBody()
    {
        // Only the car body's local x is copied; this weapon keeps its own y and z, so it follows
        // the car sideways.
        float posX = CarBody.transform.localPosition.x;
        float posY = Transform.localPosition.y;
        float posZ = Transform.localPosition.z;

        Transform.localPosition = new Vector3(posX, posY, posZ);
    }
}
