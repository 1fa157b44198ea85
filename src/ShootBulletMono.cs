/*
 * Fires bullets over and over while shooting. It reuses a pooled bullet for the model id when one
 * is free and loads a new one otherwise. Init creates child anchor objects under the fire and
 * effect points. Shoot starts the Load coroutine and the fire effect; StopShoot clears the flag
 * and stops the coroutine. A newly loaded bullet is stored in the shared pool, one entry is picked
 * straight back out, and that key goes to the bullet's BulletMove. OnDestroy releases the pool
 * entry, destroys each bullet this weapon loaded and removes the anchors. Update keeps the weapon
 * in line with the car body.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShootBulletMono : ShootAmmunitionMono
{
    /// <summary>
    /// Bullets loaded by this weapon; OnDestroy destroys them.
    /// </summary>
    private List<GameObject> m_BulletList;

    private bool isShoot = false;

    private GameObject m_FirePoint;

    private GameObject m_FireFxPoint;

    public override void Init()
    {
        base.Init();
        m_FirePoint = new GameObject();
        m_FireFxPoint = new GameObject();

        m_FirePoint.transform.parent = FirePoint;
        m_FireFxPoint.transform.parent = FireFxPoint;

        m_FirePoint.transform.localPosition = new Vector3(0, 0, 0);
        // The effect anchor takes the effect point's local x as its own offset, and the next lines
        // zero the effect point's x.
        m_FireFxPoint.transform.localPosition = new Vector3(FireFxPoint.localPosition.x, 0, 0);

        m_FirePoint.transform.localRotation = FirePoint.localRotation;
        FireFxPoint.transform.localPosition = new Vector3(0, FireFxPoint.transform.localPosition.y, FireFxPoint.transform.localPosition.z);
    }

    public override void Shoot()
    {
        // Created on first Shoot, so OnDestroy's null check covers a weapon that never fired.
        if (m_BulletList == null)
        {
            m_BulletList = new List<GameObject>();
        }

        isShoot = true;
        StartCoroutine("Load");
        ShowFireFx();
    }

    public override void StopShoot()
    {
        if (m_FxLoder != null)
        {
            m_FxLoder.SetFxObjActive(false);
        }
        isShoot = false;
        StopCoroutine("Load");
    }

    private IEnumerator Load()
    {
        // The first shot waits WaitTime and later shots come Interval apart. For example, WaitTime
        // 0.5 and Interval 0.2 fire at 0.5, 0.7 and 0.9 seconds.
        yield return new WaitForSeconds(ammunitionData.WaitTime);

        while (isShoot)
        {
            // With no free pooled bullet a load starts; its callback stores one pool entry and
            // immediately picks one.
            if (!ObjectPoolManger.GetInstance().IsAvailable(ammunitionData.ModelId))
            {
                var _path = CsvTable<Model>.GetRow(ammunitionData.ModelId).AssetPath;
                AssetManager.LoadAsync(this, _path, FinishLoad);
            }
            else
            {
                KeyValuePair<int, GameObject> _object = ObjectPoolManger.GetInstance().PickObj(ammunitionData.ModelId);
                // The reused bullet is reset to the anchor's origin, scale and orientation before
                // its BulletMove, if it has one, is called.
                _object.Value.transform.parent = m_FirePoint.transform;
				_object.Value.transform.localPosition = Vector3.zero;
                _object.Value.transform.localScale = Vector3.one ;
                _object.Value.transform.localRotation = Quaternion.Euler(Vector3.zero);
                BulletMove _move = _object.Value.GetComponent<BulletMove>();
                if(_move)
                {
                    _move.ResetParent();
                }
            }
            yield return new WaitForSeconds(ammunitionData.Interval);
        }
    }

    private void FinishLoad(AssetResOut pAssetResout, params object[] pArgs)
    {
        GameObject _object = pAssetResout.CreateGameObject();

        // The anchor is gone if the weapon was destroyed while the asset loaded; the new object is
        // then discarded.
        if (m_FirePoint == null)
        {
            Destroy(_object);
            return;
        }

        _object.transform.parent = m_FirePoint.transform;
		_object.transform.localPosition = Vector3.zero;
        _object.transform.localScale = Vector3.one ;
        _object.transform.localRotation = Quaternion.Euler(Vector3.zero);

        ObjectPoolManger.GetInstance().StoreObj(ammunitionData.ModelId, _object);


        // Only the picked key is used; it becomes the bullet's Index.
        KeyValuePair<int, GameObject> _object1 = ObjectPoolManger.GetInstance().PickObj(ammunitionData.ModelId);

        BulletMove _move = _object.AddComponent<BulletMove>();
        _move.Speed = ammunitionData.Speed;
        _move.Distance = ammunitionData.Distance;
        _move.Id = ammunitionData.ModelId;
        _move.Index = _object1.Key;

        AmmunitionInfo _info = _object.AddComponent<AmmunitionInfo>();
        _info.ammunitionData = ammunitionData;
        _info.Type = WeaponType.Bullet;

        m_BulletList.Add(_object);
        // The bullet is also registered in the ShootManager's current weapon list.
        ShootManager.Instance.CurrentWeaponObjList.Add(_object);
    }

    public override void ShowFireFx()
    {
        if (m_FxLoder == null)
        {
            m_FxLoder = new FxLoder();
            m_FxLoder.LoadFx(ammunitionData.FireFxId, m_FireFxPoint.transform, true);
        }
        else
        {
            m_FxLoder.SetFxObjActive(true);
        }
    }
    void OnDestroy()
    {
        ObjectPoolManger.GetInstance().Releae(ammunitionData.ModelId);
        isShoot = false;
        StopCoroutine("Load");
        // Destroys bullets from the front of the list until it is empty.
        while (m_BulletList != null && m_BulletList.Count > 0)
        {
            Destroy(m_BulletList[0]);
            m_BulletList.RemoveAt(0);
        }
        if (m_FxLoder != null)
        {
            m_FxLoder.DestroyFx();
        }
        Destroy(this.m_FirePoint);
        Destroy(this.m_FireFxPoint);
    }

    void Update()
    {
        FollowCarBody();
    }
}
