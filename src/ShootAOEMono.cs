/*
 * Loads an area-effect object asynchronously on each Shoot and places it ahead of the fire point.
 * Start runs Init. Shoot runs the base and then Load. FinishLoad offsets the object, reparents it
 * two levels above the fire point and attaches the ammunition data. The destroyed flag stops a
 * callback that arrives late from spawning anything once this component is gone.
 */
using UnityEngine;

public class ShootAOEMono : ShootAmmunitionMono
{
    private bool m_isOnDestroy;

	// Use this for initialization
	private void Start () {
	    m_isOnDestroy = false;
        Init();
	}

    public override void Shoot()
    {
        base.Shoot();
        Load();
    }

    public override void StopShoot()
    {
        base.StopShoot();
    }

    public override void ShowFireFx()
    {
        base.ShowFireFx();
    }

    private void Load()
    {
        var _path = CsvTable<Model>.GetRow(ammunitionData.ModelId).AssetPath;
        AssetManager.LoadAsync(this, _path, FinishLoad);
    }

    private void FinishLoad(AssetResOut pAssetResout, params object[] pArgs)
    {
        if (m_isOnDestroy)
        {
            return;
        }
        GameObject _object = pAssetResout.CreateGameObject();
        _object.transform.parent = FirePoint;
        // The object is placed Distance units forward along the fire point's local z.
        _object.transform.localPosition = Vector3.zero + new Vector3(0,0,ammunitionData.Distance);
        _object.transform.localScale = Vector3.one ;
        if (FirePoint == null)
        {
            Destroy(_object);
            return;
        }
        // Reparenting keeps the world position, so the object stays where it was placed but no
        // longer follows the fire point.
        _object.transform.parent = FirePoint.parent.parent;

        _object.tag = "Bullet";

        AOEBehavior _aoe = _object.AddComponent<AOEBehavior>();

        AmmunitionInfo _info = _object.AddComponent<AmmunitionInfo>();
        _info.ammunitionData = ammunitionData;
        _info.Type = WeaponType.Bullet;
    }

    private void OnDestroy()
    {
        m_isOnDestroy = true;
    }
}
