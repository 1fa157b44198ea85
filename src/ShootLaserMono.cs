/*
 * Runs a continuous laser. Shoot loads the beam asynchronously and shows the muzzle effect. Each
 * Update while firing casts a ray against the Monster layer, shortens the beam to the hit,
 * notifies the hit monster and places a hit effect. The static WeaponDispose.isAttack flag acts as
 * a gate within this class. Attack sends an enter only while the flag is true and then clears it,
 * and StopAttack sends an exit only while it is false. StopShoot sends the final exit, destroys
 * the beam and both effects, and clears the firing flag, so a load that finishes afterwards is
 * ignored.
 */
using UnityEngine;
using System.Globalization;

public class ShootLaserMono : ShootAmmunitionMono
{
    private Transform[] uvTexture;

    private GameObject laserObj;

    /// <summary>
    /// Mask with only the Monster layer's bit set; Shoot builds it.
    /// </summary>
    private int mask;

    /// <summary>
    /// True once the current collider has been hit, so a miss or StopShoot knows to send the exit.
    /// </summary>
    private bool isSendMsg;

    private bool isFiring;

    /// <summary>
    /// Update skips raycasting until SetUVBehavior has finished setting up the beam.
    /// </summary>
    private bool isLoadLaser;

    private FxLoder m_cHitFx;

    private GameObject collider;

    void Start()
    {
    }

    public override void Shoot()
    {
        WeaponDispose.isAttack = true;
        isSendMsg = false;
        mask = 1 << LayerMask.NameToLayer("Monster");
        isLoadLaser = false;
        isFiring = true;
        Load();
        ShowFireFx();
    }

    public override void StopShoot()
    {
        if (isSendMsg && collider)
        {
            StopAttack(collider);
        }
        collider = null;
        isSendMsg = false;

        if (laserObj)
        {
            Destroy(laserObj);
            laserObj = null;
        }

        if (m_FxLoder != null)
        {
            Destroy(m_FxLoder.FxObj);
        }

        if (m_cHitFx != null)
        {
            Destroy(m_cHitFx.FxObj);
        }
        m_cHitFx = null;
        m_FxLoder = null;
        isFiring = false;
    }

    private void Load()
    {
        var _path = CsvTable<Model>.GetRow(ammunitionData.ModelId).AssetPath;
        AssetManager.LoadAsync(this, _path, FinishLoad);
    }

    private void FinishLoad(AssetResOut pAssetResout, params object[] pArgs)
    {
        // A load that completes after StopShoot is dropped; one that completes while a beam exists
        // replaces it.
        if (!isFiring)
        {
            return;
        }
        if (laserObj)
        {
            Destroy(laserObj);
        }
        laserObj = pAssetResout.CreateGameObject();
        laserObj.transform.parent = FirePoint;
        laserObj.transform.localPosition = Vector3.zero;
        laserObj.transform.localScale = new Vector3(1, 1, 1);
        laserObj.transform.localRotation = Quaternion.Euler(Vector3.zero);

        SetUVBehavior();
    }

    private void SetUVBehavior()
    {
        int laserId = ammunitionData.ModelId;
        // Number of scrolling segments for this model. Each segment needs a matching
        // semicolon-separated interval and range, for example Count 2 with "0.1;0.2" and "1;2".
        // With 0, a single "ttzmchang" child is used, with no interval, range or Init.
        int len = CsvTable<LaserUV>.GetRow(laserId).Count;

        if (len != 0)
        {
            uvTexture = new Transform[len];

            string[] intervalList = CsvTable<LaserUV>.GetRow(laserId).Interval.Split(';');
            string[] rangeList = CsvTable<LaserUV>.GetRow(laserId).Range.Split(';');

            // On a mismatch the method returns before isLoadLaser is set, so Update never raycasts
            // for this beam.
            if (intervalList.Length != len)
            {
                Debug.LogError("LaserUV interval is != Count");
                return;
            }
            if (rangeList.Length != len)
            {
                Debug.LogError("LaserUV range is != Count");
                return;
            }

            for (int i = 0; i < len; i++)
            {
                // Children must be named "ttzmchang_0" up to "ttzmchang_" followed by Count-1.
                uvTexture[i] = laserObj.transform.FindChild("ttzmchang_" + i);
                uvTexture[i].tag = "Laser";
                LaserUVMono _mono = uvTexture[i].gameObject.AddComponent<LaserUVMono>();
                _mono.uvTexture = uvTexture[i];
                // Invariant culture makes "0.5" parse the same on any locale.
                _mono.interval = float.Parse(intervalList[i], CultureInfo.InvariantCulture);
                _mono.range = float.Parse(rangeList[i], CultureInfo.InvariantCulture);
                _mono.Init();
            }
        }
        else
        {
            uvTexture = new Transform[1];
            uvTexture[0] = laserObj.transform.FindChild("ttzmchang");
            uvTexture[0].tag = "Laser";
            LaserUVMono _mono = uvTexture[0].gameObject.AddComponent<LaserUVMono>();
            _mono.uvTexture = uvTexture[0];
        }

        // Only the first segment's BoxCollider goes to LaserUVManager, and only the first segment
        // gets the AmmunitionInfo.
        BoxCollider _c = uvTexture[0].GetComponent<BoxCollider>();
        if (_c)
        {
            LaserUVManager.Instance.boxCollider = _c;
        }

        LaserUVManager.Instance.Init(uvTexture, ammunitionData.Distance);
        ShootManager.Instance.CurrentWeaponObjList.Add(laserObj);

        AmmunitionInfo _info = uvTexture[0].gameObject.AddComponent<AmmunitionInfo>();
        _info.ammunitionData = ammunitionData;
        _info.Type = WeaponType.Laser;

        isLoadLaser = true;
    }

    public override void ShowFireFx()
    {
        if (m_FxLoder == null)
        {
            m_FxLoder = new FxLoder();
            m_FxLoder.LoadFx(ammunitionData.FireFxId, FireFxPoint, true);
        }
        else
        {
            m_FxLoder.SetFxObjActive(true);
        }
    }

    void Update()
    {
        FollowCarBody();
        if (!isFiring)
        {
            return;
        }
        if (!isLoadLaser)
        {
            return;
        }
        RaycastHit _hit;
        // The ray runs along world +z from this transform, not along the transform's own forward,
        // and reaches at most Distance.
        if (Physics.Raycast(this.transform.position, Vector3.forward, out _hit, ammunitionData.Distance, mask))
        {
            // The beam is cut to the hit distance.
            LaserUVManager.Instance.SetUVTexture(_hit.distance);
            // On a change of target, the exit goes to the old target and the gate reopens so
            // Attack can send the enter to the new one.
            if (isSendMsg && collider && collider != _hit.collider.gameObject)
            {
                StopAttack(collider);
                WeaponDispose.isAttack = true;
            }
            collider = _hit.collider.gameObject;
            Attack(_hit.collider.gameObject);
            ShowHitFx(_hit.point);

            isSendMsg = true;
        }
        else
        {
            // On a miss the beam returns to full length, the exit is sent once and the hit effect
            // is hidden; the gate reopens on every missed frame.
            LaserUVManager.Instance.ReSetUVTexture();
            if (isSendMsg)
            {
                if (collider)
                {
                    StopAttack(collider);
                    collider = null;
                }
                HideHitFx();
                isSendMsg = false;
            }
            WeaponDispose.isAttack = true;
        }
    }

    private void Attack(GameObject g)
    {
        if (WeaponDispose.isAttack)
        {
            // An object is notified only if it has ObjectData above it, maps to a monster in
            // MonsterMgr, and has a HitMonsterHandler. Otherwise the gate stays open and the check
            // repeats next frame.
            ObjectData _component = g.GetComponentInParent<ObjectData>();
            if (_component == null)
            {
                return;
            }

            MonsterObject _MonsterObject = MonsterMgr.Instance.GetMonster(_component.objectId);
            if (_MonsterObject == null)
            {
                return;
            }

            HitMonsterHandler _HitMonsterHandler = g.GetComponentInParent<HitMonsterHandler>();
            if (_HitMonsterHandler == null)
            {
                return;
            }

            _HitMonsterHandler.LaserHitMonsterEnter(ammunitionData);
            WeaponDispose.isAttack = false;
        }
    }

    private void StopAttack(GameObject g)
    {
        if (!WeaponDispose.isAttack)
        {
            // StopAttack walks the same lookup chain as Attack, so a target that could receive the
            // enter can receive the exit.
            ObjectData _component = g.GetComponentInParent<ObjectData>();
            if (_component == null)
            {
                return;
            }

            MonsterObject _MonsterObject = MonsterMgr.Instance.GetMonster(_component.objectId);
            if (_MonsterObject == null)
            {
                return;
            }

            HitMonsterHandler _HitMonsterHandler = g.GetComponentInParent<HitMonsterHandler>();
            if (_HitMonsterHandler == null)
            {
                return;
            }

            _HitMonsterHandler.LaserHitMonsterExit();
        }
    }

    void ShowHitFx(Vector3 point)
    {
        if (m_cHitFx == null)
        {
            m_cHitFx = new FxLoder();
            // The hit effect is parented to this transform and moved to each new hit point.
            m_cHitFx.LoadFx(ammunitionData.HitFxId, transform, true);
        }
        else
        {
            m_cHitFx.SetFxObjActive(true);
        }
        m_cHitFx.SetFxVector3(point);
    }

    void HideHitFx()
    {
        if (m_cHitFx != null)
        {
            m_cHitFx.SetFxObjActive(false);
        }
    }
    void OnDestroy()
    {
        if (m_FxLoder != null)
        {
            m_FxLoder.DestroyFx();
        }
    }
}
