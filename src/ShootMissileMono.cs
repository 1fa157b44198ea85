/*
 * Fires a salvo of six missiles, each from its own child point of the fire point. Shoot looks up
 * the children named "0" to "5", then a coroutine starts one asynchronous load per point, spaced
 * 0.1 to 0.3 seconds apart at random. Each load's callback receives its point index, attaches the
 * missile at that point and sets up a PlayerMissileMove to aim and fly it.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using System.Collections.Generic;

public class ShootMissileMono : ShootAmmunitionMono
{
    private int m_MissileCount;

    private Transform[] m_FirePoints;

    void Start()
    {
    }

    public override void Init()
    {
        base.Init();
        // Init must run before Shoot, because SetFirePoints sizes its array from this count.
        m_MissileCount = 6;
    }

    public void SetFirePoints()
    {
        m_FirePoints = new Transform[m_MissileCount];

        for (int i = 0; i < m_MissileCount; i++)
        {
            m_FirePoints[i] = FirePoint.FindChild((i).ToString());
        }
    }

    public override void Shoot()
    {
        base.Shoot();
        SetFirePoints();

        StartCoroutine("LoadMissile");
    }

    public override void StopShoot()
    {
        base.StopShoot();
    }

    public override void ShowFireFx()
    {
        base.ShowFireFx();
    }

    private IEnumerator LoadMissile()
    {
        int _index = 0;

        while (_index < m_MissileCount)
        {
            var _path = CsvTable<Model>.GetRow(ammunitionData.ModelId).AssetPath;
            // The index travels with the load and comes back as pArgs[0], so each missile lands on
            // its own point even if loads finish out of order.
            AssetManager.LoadAsync(this, _path, FinishLoadMissile, 2, _index);

            _index++;
            float _time = Random.Range(0.1f, 0.3f);
            yield return new WaitForSeconds(_time);
        }
    }

    private void FinishLoadMissile(AssetResOut pAssetResout, params object[] pArgs)
    {
        GameObject _object = pAssetResout.CreateGameObject();

        _object.transform.parent = m_FirePoints[(int)pArgs[0]];
        _object.transform.localPosition = Vector3.zero;
        _object.transform.localScale = Vector3.one ;

        AmmunitionInfo _info = _object.AddComponent<AmmunitionInfo>();
        _info.ammunitionData = ammunitionData;
        _info.Type = WeaponType.Bullet;

        PlayerMissileMove _move = _object.AddComponent<PlayerMissileMove>();
        _move.Speed = ammunitionData.Speed;
        // SetInfo must come before SetRoatation, which aims at the target SetInfo picked; DoMove
        // comes last to start the flight.
        _move.SetInfo();
        _move.ResetParent();
        _move.SetRoatation();
        _move.DoMove();
        _object.tag = "Bullet";
    }
}
