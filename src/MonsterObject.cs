/*
 * Wraps one monster from template lookup to deletion. The constructor reads the Monster and Model
 * rows and loads the model asynchronously; bosses first register a boss listener and load only
 * after a TimeManager delay. When the load finishes, FinishLoadMonster builds the movement, hit,
 * HP bar, animation and skill components on the model. SetMonsterBaseData scales the template
 * stats. HitMonster subtracts damage, feeds the HP ratio to SkillCtl so skills can activate, and
 * on reaching zero starts the NPC or boss death path, which ends in MonsterMgr.DeleteMonster. Move
 * and pause requests made before the model exists are stored and replayed after loading, and
 * Release sets m_HasDeleted so that a late load is ignored.
 */
using UnityEngine;
using System.Collections.Generic;

public class MonsterObject
{
    /// <summary>
    /// Null until FinishLoadMonster creates the model, and null again after Release.
    /// </summary>
    public GameObject gameObject;

    private int m_MonsterId;
    /// <summary>
    /// Kept so that a position set before the model exists can be applied once it loads.
    /// </summary>
    private Vector3 m_Position = Vector3.zero;
    private Monster m_Monster;
    private MonsterMove m_MonsterMove;
    /// <summary>
    /// Distance requested while MonsterMove did not yet exist; 0 means none is pending, and it is
    /// replayed at the end of FinishLoadMonster.
    /// </summary>
    private float m_MoveLen;
    private float m_MoveSpeed;
    private float m_AwaySpeed;
    private MonsterSpec m_MonsterSpec;
    /// <summary>
    /// Current HP as a fraction of MaxHP, starting at 1 (full); SkillCtl.LessHP uses it to activate
    /// skills by HP threshold.
    /// </summary>
    private float m_HpLessBL = 1f;
    private MonsterHitFx m_MonsterHitFx;
    private MonsterHp m_MonsterHp;
    /// <summary>
    /// Set by Release; FinishLoadMonster, HideHP and DoAttack check it so they do nothing on a
    /// released monster.
    /// </summary>
    private bool m_HasDeleted;
    private SkillCtl m_SkillCtl;
    private GameObject m_MeshModel;
    /// <summary>
    /// Weapons built by UseWeapon, keyed by weapon id; DoAttack reuses an entry on later calls.
    /// </summary>
    private Dictionary<int, Weapon> m_WeaponDict;
    /// <summary>
    /// Starts true and is cleared once the death handling in HitMonster has run, so further hits
    /// cannot trigger death a second time.
    /// </summary>
    private bool isDie = true;
    /// <summary>
    /// Starts true and is cleared after the boss low-HP effect plays, so that effect plays only
    /// once.
    /// </summary>
    private bool isLessHp = true;
    private CameraPathCtrl m_CameraPathCtrl;
    /// <summary>
    /// Last requested pause state, applied to MonsterMove once it exists.
    /// </summary>
    private bool m_IsPause;

    #region ***Initialize***
    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="pMonsterId">攻击个体ID</param>
    /// <param name="pMonsterTempleId">怪物模板ID</param>
    public MonsterObject(int pMonsterId, int pMonsterTempleId)
    {
        m_MonsterId = pMonsterId;
        m_WeaponDict = new Dictionary<int, Weapon>();
        m_MonsterSpec = new MonsterSpec();
        m_MonsterHitFx = new MonsterHitFx();

        // If the template or the model row is missing, the constructor logs and returns early, so
        // no load starts and gameObject stays null.
        m_Monster = CsvTable<Monster>.GetRow(pMonsterTempleId);
        if (m_Monster == null)
        {
            Debug.LogError("Can not find Monster of " + pMonsterTempleId);
            return;
        }
        Model model = CsvTable<Model>.GetRow(m_Monster.ModelId);
        if (model == null)
        {
            Debug.LogError("can not find Model of " + m_Monster.ModelId);
            return;
        }
        string path = model.AssetPath;
        m_MonsterSpec.Type = (MosterType)m_Monster.MonsterType;

        if (m_MonsterSpec.Type == MosterType.Boss)
        {
            // A boss registers a notification center by its template ListenerId and posts
            // "OnReady" before loading; the model load is scheduled on TimeManager with 3f rather
            // than started at once.
            BossListenerType typeTemp = (BossListenerType)CsvTable<Monster>.GetRow(pMonsterTempleId).ListenerId;
            BossEventNotificationCenter.GetInstance().AddEventNotificationCenter(typeTemp);
            BossEventNotificationCenter.GetInstance().PostNotification("OnReady");

            TimeManager.AddTimeBack(new TimeBackHandle(LoadMonster), 0, 3f, 1, path);
        }
        else
        {
            LoadMonster(path);
        }
    }

    private void LoadMonster(params object[] args)
    {
        // args[0] is the asset path, both when the constructor calls this directly and when the
        // timer fires it.
        string path = (string) args[0];
        AssetManager.LoadAsync(this, path, FinishLoadMonster,ResType.monsterRes);
        // Removes its own TimeManager entry; DoMoveAway, Die and PlayCameraShake use the same
        // pattern after running.
        TimeManager.RemoveTimeBack(LoadMonster);
    }
    #endregion

    /// <summary>
    /// 最大HP
    /// </summary>
    public int MaxHP
    {
        get { return m_MonsterSpec.MaxHP; }
    }

    /// <summary>
    /// 当前HP
    /// </summary>
    public int HP
    {
        get { return m_MonsterSpec.HP; }
    }

    /// <summary>
    /// 设置位置
    /// </summary>
    /// <param name="pPosition"></param>
    public void SetPosition(Vector3 pPosition)
    {
        m_Position = pPosition;
        if (gameObject != null)
        {
            gameObject.transform.localPosition = m_Position;
        }
    }

    /// <summary>
    /// 设置移动速度
    /// </summary>
    /// <param name="pMoveSpeed"></param>
    public void SetMoveSpeed(float pMoveSpeed)
    {
        m_MoveSpeed = pMoveSpeed;
    }

    /// <summary>
    /// 获取移动速度
    /// </summary>
    /// <returns></returns>
    public float GetMoveSpeed()
    {
        return m_MoveSpeed;
    }

    /// <summary>
    /// 设置离开速度
    /// </summary>
    /// <param name="pMoveSpeed"></param>
    public void SetAwaySpeed(float pMoveSpeed)
    {
        m_AwaySpeed = pMoveSpeed;
    }

    /// <summary>
    /// 获取ID
    /// </summary>
    /// <returns></returns>
    public int GetMonsterId()
    {
        return m_MonsterId;
    }

    /// <summary>
    /// 冲撞伤害
    /// </summary>
    public int GetHitAtk()
    {
        return m_MonsterSpec.HitAtk;
    }

    /// <summary>
    /// 怪物类型
    /// </summary>
    public MosterType GetMosterType()
    {
        return m_MonsterSpec.Type;
    }

    /// <summary>
    /// 怪物血条
    /// </summary>
    public MonsterHp GetMonsterHp()
    {
        return m_MonsterHp;
    }

    /// <summary>
    /// 移动一段距离
    /// </summary>
    /// <param name="pMoveLen"></param>
    public void MoveLen(float pMoveLen)
    {
        // While the model is still loading, only the distance is stored, and a later call
        // overwrites an earlier one. Otherwise the pending value is cleared and the move uses the
        // current m_MoveSpeed.
        if (m_MonsterMove == null)
        {
            m_MoveLen = pMoveLen;
            return;
        }
        m_MoveLen = 0;
        m_MonsterMove.MoveToLen(pMoveLen, m_MoveSpeed);
    }

    /// <summary>
    /// 怪物离开场景
    /// </summary>
    public void Away()
    {
        // Normal leaves by moving +500. Boss posts "OnLeave", moves -500 after a 2f timer, closes
        // its skills and schedules MonsterMgr.TryDeletNpcAfterTime with 7f and this id. Any other
        // AwayType only closes skills.
        switch (m_Monster.AwayType)
        {
            case (int)MonsterAwayType.Normal:
                MoveAway(1);
                break;
            case (int)MonsterAwayType.Boss:
                TimeManager.AddTimeBack(new TimeBackHandle(DoMoveAway), 0, 2f, 1);
                BossEventNotificationCenter.GetInstance().PostNotification("OnLeave", null, new EventArgsData(this));
                if (m_SkillCtl != null)
                {
                    m_SkillCtl.CloseAllSkill();
                }
                TimeManager.AddTimeBack(new TimeBackHandle(MonsterMgr.Instance.TryDeletNpcAfterTime), 0, 7f, 1, m_MonsterId);
                break;
        }

        if (m_SkillCtl != null)
        {
            m_SkillCtl.CloseAllSkill();
        }
    }

    private void DoMoveAway(object args)
    {
        MoveAway(-1);
        TimeManager.RemoveTimeBack(new TimeBackHandle(DoMoveAway));
    }

    /// <summary>
    /// 设置怪物数据
    /// </summary>
    /// <param name="pHpArg">hp系数</param>
    /// <param name="pAttackArg">攻击系数</param>
    /// <param name="pDefendArg">防守系数</param>
    public void SetMonsterBaseData(float pHpArg, float pAttackArg, float pDefendArg)
    {
        m_MonsterSpec.AttackArg = pAttackArg;
        // WeaponDispose.AttackArg is static, so the most recent monster to call this sets it for
        // every weapon that reads it.
        WeaponDispose.AttackArg = pAttackArg;
        // Integer casts truncate. With template Hp 1000 and pHpArg 1.5, HP and MaxHP are both
        // 1500; HitAtk 33 with pAttackArg 0.5 gives 16.5, stored as 16.
        m_MonsterSpec.HP = (int)(m_Monster.Hp * pHpArg);
        m_MonsterSpec.MaxHP = m_MonsterSpec.HP;
        m_MonsterSpec.HitAtk = (int)(m_Monster.HitAtk * pAttackArg);
        m_MonsterSpec.Defend = (int)(m_Monster.Defend * pDefendArg);
        if (m_MonsterSpec.Type == MosterType.Boss)
        {
            // Bosses report their MaxHP to the boss listener so it can size its display.
            BossEventNotificationCenter.GetInstance().PostNotification("OnSetData", null, new EventArgsData(m_MonsterSpec.MaxHP));
        }
    }

    /// <summary>
    /// 获取模板
    /// </summary>
    /// <returns></returns>
    public Monster GetMonsterTemple()
    {
        return m_Monster;
    }

    private void MoveAway(int pMoveDirection)
    {
        // Replaces the move speed with the away speed for good. Direction 1 gives a move of 500
        // and -1 gives -500.
        SetMoveSpeed(m_AwaySpeed);
        float moveLen = 500;
        moveLen *= pMoveDirection;
        MoveLen(moveLen);
    }
    #region ***Load Model***
    /// <summary>
    /// 构建模型
    /// </summary>
    /// <param name="pAssetResout"></param>
    /// <param name="pArgs"></param>
    private void FinishLoadMonster(AssetResOut pAssetResout, object[] pArgs)
    {
        // Drops the loaded asset if Release already ran or no player exists, because the model
        // must be parented to the player's car.
        if (m_HasDeleted || PlayerManager.GetPlayer() == null)
        {
            return;
        }
        
        gameObject = pAssetResout.CreateGameObject();

        if (gameObject == null)
        {
            Debug.LogError("npc model is null. model path:" + pAssetResout.assetPath);
            return;
        }
        
        ObjectData _data = gameObject.AddComponent<ObjectData>();
        _data.objectId = m_MonsterId;
        _data.objectType = ObjectType.Monster;
        
        // The axis child at level 1 and the mesh child at level 3 are later used for the layer,
        // the hit point, the HP point and the Box lookup.
        GameObject _axis = ToolDispose.FirstChildLevel(gameObject, 1);
        m_MeshModel = ToolDispose.FirstChildLevel(gameObject, 3);
        if (m_MeshModel)
        {
            m_MonsterHitFx.HitFxPoint = m_MeshModel.transform.FindChild("HitFx");
        }

        // Only non-boss monsters get a MonsterHp bar on the mesh's "Hp" child; for bosses
        // m_MonsterHp stays null.
        if (m_MonsterSpec.Type != MosterType.Boss)
        {
            Transform _hpPoint = m_MeshModel.transform.FindChild("Hp");
            if (_hpPoint == null)
            {
                Debug.LogError("HpPoint not found");
            }
            m_MonsterHp = _hpPoint.gameObject.AddComponent<MonsterHp>();
            m_MonsterHp.monsterObject = this;
        }
        m_MonsterMove = gameObject.AddComponent<MonsterMove>();

        // The monster is parented to the player's CarModel, so m_Position acts as a local offset
        // from the car and is re-applied here.
        GameObject _parent = PlayerManager.GetPlayer().CarModel;
        gameObject.transform.parent = _parent.transform;
        SetPosition(m_Position);

        HitMonsterHandler _hit = gameObject.AddComponent<HitMonsterHandler>();
        _hit.monsterObject = this;
        _hit.monsterHp = m_MonsterHp;

        gameObject.layer = LayerMask.NameToLayer("Monster");
        _axis.layer = LayerMask.NameToLayer("Monster");

        // The optional "Box" child is given the Monster layer, a MonsterEvent and a Rigidbody with
        // gravity off and all position axes and rotation frozen.
        Transform box = m_MeshModel.transform.FindChild("Box");
        if (box)
        {
            box.gameObject.layer = LayerMask.NameToLayer("Monster");
            box.gameObject.AddComponent<MonsterEvent>();
            Rigidbody rigidbody = box.gameObject.AddComponent<Rigidbody>();
            rigidbody.useGravity = false;
            rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;
            rigidbody.freezeRotation = true;
        }
        // NPCs get NPCAnim and the NPC animator controller. Of the boss types, only the Earth
        // listener type gets the boss move event and BossAnimator; other bosses get neither.
        if ((int)m_MonsterSpec.Type == (int) MosterType.Npc)
        {
            gameObject.AddComponent<NPCAnim>();
            gameObject.GetComponent<NPCAnim>().Init(gameObject);
            AddAnimator(m_MeshModel);
        }
        else if (m_MonsterSpec.Type == MosterType.Boss)
        {
            BossListenerType bossType = (BossListenerType)m_Monster.ListenerId;
            switch (bossType)
            {
                case BossListenerType.Earth:
                    m_MonsterMove.SetBossEvent();
                    gameObject.AddComponent<BossAnimator>().FindAnimator(m_MeshModel.transform);
                    break;
            }
        }
        m_SkillCtl = gameObject.AddComponent<SkillCtl>();
        m_SkillCtl.Init(this);
        // Passes the current HP ratio, which is 1 at spawn, so any skill whose ActHP is 1 or more
        // starts firing immediately.
        m_SkillCtl.LessHP(m_HpLessBL);

        if (m_MonsterSpec.Type == MosterType.Boss)
        {
            m_MonsterMove.SetMoveHor(m_Monster, false);
        }
        else
        {
            m_MonsterMove.SetMoveHor(m_Monster, true);
        }

        // Replays a move and a pause that were requested while the model was still loading.
        if (m_MoveLen != 0)
        {
            MoveLen(m_MoveLen);
        }
        Pause(m_IsPause);
    }
    
    public void AddAnimator(GameObject mod)
    {
        // Assigns the "Animator/NPC" controller from Resources, adding an Animator first if the
        // object has none; a null object is ignored.
        if (mod != null)
        {
            string path = "Animator/NPC";
            Animator tempAni = mod.GetComponent<Animator>();
            if (!tempAni)
            {
                tempAni = mod.AddComponent<Animator>();
                tempAni.runtimeAnimatorController = Resources.Load(path) as RuntimeAnimatorController;
            }
            else
            {
                tempAni.runtimeAnimatorController = Resources.Load(path) as RuntimeAnimatorController;
            }
        }
    }

    /// <summary>
    /// 受击点
    /// </summary>
    public Transform GetHitPoint()
    {
        return m_MonsterHitFx.HitFxPoint;
    }

    /// <summary>
    /// 受击
    /// </summary>
    /// <param name="pAttack">攻击力</param>
    public void HitMonster(int pAttack)
    {
        // Damage is attack minus Defend, raised to at least Config.AttackStd. For example, attack
        // 50 against Defend 30 gives 20, while attack 20 against Defend 30 gives -10, which
        // becomes Config.AttackStd.
        int subttack = pAttack - m_MonsterSpec.Defend;
        if (subttack <= Config.AttackStd)
        {
            subttack = Config.AttackStd;
        }
        m_MonsterSpec.HP -= subttack;
        // Float ratio: HP 1200 of MaxHP 1500 gives 0.8. HP is not clamped, so the ratio can go
        // below 0; m_SkillCtl exists only after the model has loaded.
        m_HpLessBL = m_MonsterSpec.HP * 1.0f / m_MonsterSpec.MaxHP;
        m_SkillCtl.LessHP(m_HpLessBL);

        //boss受击
        if (m_MonsterSpec.Type == MosterType.Boss)
        {
            BossEventNotificationCenter.GetInstance().PostNotification("OnHurt", null, new EventArgsData(subttack));
        }
        // A boss below 30% of MaxHP (under 450 for MaxHP 1500) plays effect 2027 once at the hit
        // point.
        if (m_MonsterSpec.HP < m_MonsterSpec.MaxHP * 0.3f && m_MonsterSpec.Type == MosterType.Boss && isLessHp)
        {
            m_MonsterHitFx.PlayLessHpFx(2027, GetHitPoint());
            isLessHp = false;
        }
        // Death runs once, and only when the model exists. Every type counts the kill, stops hit
        // effects, plays the death sound and unloads its weapons; only NPCs and bosses go on to
        // deletion from here.
        if (m_MonsterSpec.HP <= 0 && isDie && gameObject)
        {
            //击杀NPC加一
            GKInfo.DestoryNpcInBattle(1);
            m_MonsterHitFx.StopHitFx();
            PlayDieAudio();
            foreach (KeyValuePair<int, Weapon> _kv in m_WeaponDict)
            {
                _kv.Value.Unload();
            }
            if ((int)m_MonsterSpec.Type == (int) MosterType.Npc)
            {
                HideHP();
                m_MonsterHitFx.PlayKillFx(3006, m_MeshModel.transform, 1);
                // NPCs are deleted in DoMonsterDie, which runs as the hit-animation callback.
                gameObject.GetComponent<NPCAnim>().PlayHitAnim(DoMonsterDie);
            }
            else if (m_MonsterSpec.Type == MosterType.Boss)
            {
                // A boss death pauses UIGame, posts "OnDie", releases its notification center,
                // stops skills and weapons, then schedules camera shake at 4.2f and deletion at
                // 5f.
                UIManager.GetUI<UIGame>().Pause(true);
                BossEventNotificationCenter.GetInstance().PostNotification("OnDie");
                BossEventNotificationCenter.GetInstance().RemoveEventNotificationCenter();
                SetLockHorMove(false);
                m_SkillCtl.CloseAllSkill();
                StopAllAttack();
                m_MonsterHitFx.PlayKillFx(2018, GetHitPoint());
                TimeManager.AddTimeBack(new TimeBackHandle(Die), 0.0f, 5.0f, 1, null);
                TimeManager.AddTimeBack(PlayCameraShake, 0.0f, 4.2f, 1, null);
                
            }

            isDie = false;

            
        }
    }

    private void PlayCameraShake(object args)
    {
        // Shakes the camera only if HP is still at or below zero when the timer fires.
        if (m_MonsterSpec.HP <= 0)
        {
            CameraEffectMgr.Instance.ShowCameraShake(((Camera.main).camera).gameObject, 0.24f, 0.01f);
        }
        
        TimeManager.RemoveTimeBack(PlayCameraShake);
    }
        
    private void PlayDieAudio()
    {
        AudioManager.Instance.PlayAudio(211, -1);
    }

    private void Die(object[] pArgs)
    {
        // Like PlayCameraShake, deletes only if HP is still at or below zero when the timer fires.
        if (m_MonsterSpec.HP <= 0)
        {
            DoMonsterDie(pArgs);
        }
        TimeManager.RemoveTimeBack(Die);
    }

    private void DoMonsterDie(object[] args)
    {
        // Reports the kill by template MonsterType, then MonsterMgr removes the monster by its id.
        GKManager.Instance.KitMonster(m_Monster.MonsterType);
        MonsterMgr.Instance.DeleteMonster(m_MonsterId);
    }

    /// <summary>
    /// 隐藏血条
    /// </summary>
    public void HideHP()
    {
        if (m_HasDeleted)
        {
            return;
        }
        m_MonsterHp.HideHpProgessBar();
    }
    #endregion

    #region ***Destroy***
    /// <summary>
    /// 释放资源
    /// </summary>
    public void Release()
    {
        // A boss releases its notification center here as well, since it can be removed without
        // dying.
        if (GetMosterType() == MosterType.Boss)
        {
            BossEventNotificationCenter.GetInstance().RemoveEventNotificationCenter();
        }
        
        // WeaponDispose.isAttack is static, so this sets it for every weapon that reads it, not
        // just this monster's.
        WeaponDispose.isAttack = true;
        StopAllAttack();
        RecyleObj();
        // Set before the object is destroyed so that a FinishLoadMonster still pending finds it
        // and returns.
        m_HasDeleted = true;
        if (gameObject != null)
        {
            Object.DestroyObject(gameObject);
        }
        gameObject = null;
        m_MonsterMove = null;
    }
    #endregion

    #region ***Attack***
    /// <summary>
    /// Attack model
    /// </summary>
    /// <param name="pWeaponId"></param>
    public void DoAttack(int pWeaponId)
    {
        if (m_HasDeleted)
        {
            return;            
        }
        // The first request for a weapon id builds the weapon through UseWeapon, which also fires
        // it; later requests reuse it.
        if (m_WeaponDict.ContainsKey(pWeaponId))
        {
            m_WeaponDict[pWeaponId].Shoot();
        }
        else
        {
            UseWeapon(pWeaponId, 1);
        }
    }

    /// <summary>
    /// Stop attack
    /// </summary>
    /// <param name="pWeaponId"></param>
    public void StopAttack(int pWeaponId)
    {
        if (m_WeaponDict.ContainsKey(pWeaponId))
        {
            m_WeaponDict[pWeaponId].StopShoot();
        }
    }

    public void StopAllAttack()
    {
        foreach (KeyValuePair<int, Weapon> _pair in m_WeaponDict)
        {
            _pair.Value.StopShoot();
        }
    }

    /// <summary>
    /// 回收武器效果
    /// </summary>
    private void RecyleObj()
    {
        // FirePiont holds only the fire points of the most recent UseWeapon call, so only bullets
        // on those points are recycled.
        if (m_MonsterHitFx.FirePiont == null)
        {
            return;
        }
        foreach (Transform _fire in m_MonsterHitFx.FirePiont)
        {
            BulletMove _bullet = _fire.GetComponent<BulletMove>();
            if (_bullet)
            {

                _bullet.RecyleObj();
            }
        }
    }

    /// <summary>
    /// 获取攻击系数
    /// </summary>
    /// <returns></returns>
    public float GetAttackArg()
    {
        return m_MonsterSpec.AttackArg;
    }
    #endregion

    /// <summary>
    /// The flag goes straight to MonsterMove.SetCanHorMove; SkillCtl passes true when no skill
    /// holds the movement lock. The model must be loaded.
    /// </summary>
    public void SetLockHorMove(bool pCanHorMove)
    {
        m_MonsterMove.SetCanHorMove(pCanHorMove);
    }

    public MonsterHitFx GetHitFx()
    {
        return m_MonsterHitFx;
    }

    public void PlayCameraPath()
    {
        m_CameraPathCtrl.Play();
    }

    public bool CanBossAttack()
    {
        return m_CameraPathCtrl.CanAttack;
    }

    /// <summary>
    /// Stored even while MonsterMove is missing, so FinishLoadMonster can apply it after loading.
    /// </summary>
    public void Pause(bool pIsPause)
    {
        m_IsPause = pIsPause;
        if (m_MonsterMove != null)
        {
            m_MonsterMove.Pause(pIsPause);
        }
    }

    public void UseWeapon(int id, int level=1)
    {
        // The spec is looked up by weapon id and then by level; a missing key throws
        // KeyNotFoundException.
        WeaponSpec spec = WeaponManager.Instance.GetWeaponSpecDict()[id][level];
        WeaponType myType = spec.GetType();
        // Every branch follows the same pattern. It resolves each fire point and fire-effect point
        // on the model by id, makes this weapon's points the current FirePiont, stores the weapon
        // under id and shoots. Any other type stores nothing, so DoAttack will try to build it
        // again next time.
        if (myType == WeaponType.Bullet)
        {
            WeaponBullet weapon = new WeaponBullet(spec);
            int length = weapon.GetFirePointId().Length;
            Transform[] fireFxpoints = new Transform[length];
            m_MonsterHitFx.FirePiont = new Transform[length];
            for (int i = 0; i < length; i++)
            {
                m_MonsterHitFx.FirePiont[i] = WeaponDispose.GetFirePoint(gameObject.transform,weapon.GetFirePointId()[i]);
                fireFxpoints[i] = WeaponDispose.GetFirePoint(gameObject.transform,weapon.GetFireFxPointId()[i]);
            }
            weapon.SetFirePoint(m_MonsterHitFx.FirePiont);
            weapon.SetFireFxPoint(fireFxpoints);
            // Dictionary.Add throws if the id is already present; DoAttack only calls this when
            // the id is absent.
            m_WeaponDict.Add(id, weapon);
            weapon.Shoot();
        }
        else if (myType == WeaponType.Laser)
        {
            WeaponLaser weapon = new WeaponLaser(spec);
            int length = weapon.GetFirePointId().Length;
            Transform[] fireFxpoints = new Transform[length];
            m_MonsterHitFx.FirePiont = new Transform[length];
            for (int i = 0; i < length; i++)
            {
                m_MonsterHitFx.FirePiont[i] = WeaponDispose.GetFirePoint(gameObject.transform,weapon.GetFirePointId()[i]);
                fireFxpoints[i] = WeaponDispose.GetFirePoint(gameObject.transform,weapon.GetFireFxPointId()[i]);
            }
            weapon.SetFirePoint(m_MonsterHitFx.FirePiont);
            weapon.SetFireFxPoint(fireFxpoints);
            m_WeaponDict.Add(id, weapon);
            weapon.Shoot();
        }

        else if (myType == WeaponType.MonsterMissile)
        {
            WeaponMissile weapon = new WeaponMissile(spec);
            int length = weapon.GetFirePointId().Length;
            Transform[] fireFxpoints = new Transform[length];
            m_MonsterHitFx.FirePiont = new Transform[length];
            for (int i = 0; i < length; i++)
            {
                m_MonsterHitFx.FirePiont[i] = WeaponDispose.GetFirePoint(gameObject.transform, weapon.GetFirePointId()[i]);
                fireFxpoints[i] = WeaponDispose.GetFirePoint(gameObject.transform, weapon.GetFireFxPointId()[i]);
            }
            weapon.SetFirePoint(m_MonsterHitFx.FirePiont);
            weapon.SetFireFxPoint(fireFxpoints);
            m_WeaponDict.Add(id, weapon);
            weapon.Shoot();
        }

        else if (myType == WeaponType.MonsterLaser)
        {
            WeaponHELW weapon = new WeaponHELW(spec);
            int length = weapon.GetFirePointId().Length;
            Transform[] fireFxpoints = new Transform[length];
            m_MonsterHitFx.FirePiont = new Transform[length];

            for (int i = 0; i < length; i++)
            {
                m_MonsterHitFx.FirePiont[i] = WeaponDispose.GetFirePoint(gameObject.transform, weapon.GetFirePointId()[i]);
                fireFxpoints[i] = WeaponDispose.GetFirePoint(gameObject.transform, weapon.GetFireFxPointId()[i]);
            }
            weapon.SetFirePoint(m_MonsterHitFx.FirePiont);
            weapon.SetFireFxPoint(fireFxpoints);
            m_WeaponDict.Add(id, weapon);
            weapon.Shoot();
        }
        else if (myType == WeaponType.Mine)
        {
            WeaponMine weapon = new WeaponMine(spec);
            int length = weapon.GetFirePointId().Length;
            Transform[] fireFxpoints = new Transform[length];
            m_MonsterHitFx.FirePiont = new Transform[length];

            for (int i = 0; i < length; i++)
            {
                m_MonsterHitFx.FirePiont[i] = WeaponDispose.GetFirePoint(gameObject.transform, weapon.GetFirePointId()[i]);
                fireFxpoints[i] = WeaponDispose.GetFirePoint(gameObject.transform, weapon.GetFireFxPointId()[i]);
            }
            weapon.SetFirePoint(m_MonsterHitFx.FirePiont);
            weapon.SetFireFxPoint(fireFxpoints);
            m_WeaponDict.Add(id, weapon);
            weapon.Shoot();
        }
    }
}
