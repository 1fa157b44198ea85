/*
 * Represents one NPC car from its Npc table row: its HP, AI behaviours, model, movement and
 * effects. The constructor reads the row and builds the AI list. LoadNpcModel starts an async
 * load, and FinishLoadNpc then adds ObjectData, CarMove, CarRotation and NPCAnim to the model and
 * leaves it inactive until SetEnable turns it on. Each frame NpcUpdate passes time to the AI list.
 * Hits go through HitNpc, which either makes the car jump aside or ends in DoDie, the hit
 * animation and NPCManager.DeleteNpc. ResetNpcId reuses a loaded instance under a new id, and
 * Release tears it down and blocks any load callback that arrives late.
 */
using System.Collections.Generic;
using UnityEngine;

public class NPCObject
{
    protected int m_NpcId;

    protected int m_TemplateId;

    protected GameObject m_NPCModel;

    protected GameObject m_CarBody;

    protected GameObject m_MeshModel;

    protected GameObject m_ShadowModel;

    private bool m_Enable = true;

    protected CarMove m_CarMove;

    /// <summary>
    /// Road length given to SetToLen. It is kept so that ActorRepareMove can apply it again after
    /// the load, and so that GetPosition can use it before CarMove exists.
    /// </summary>
    protected float m_InRoadLen;

    protected float m_VerDis;

    /// <summary>
    /// Shared by every raycast in this class. Each call overwrites the last hit.
    /// </summary>
    protected RaycastHit m_RayHit;

    protected Transform m_CheckLeft;

    protected Transform m_CheckRight;

    protected List<Transform> m_CheckForwardList;

    /// <summary>
    /// Pause state is remembered even before the model loads, so FinishLoadNpc can apply it to the
    /// new CarMove.
    /// </summary>
    protected bool m_IsPuase;

    public int m_Ranking;

    private bool m_InLoadHead;

    private TextMesh m_LabText;

    /// <summary>
    /// Set by ShowHead even when no model exists yet, so FinishLoadNpc can load the head asset
    /// later.
    /// </summary>
    private bool m_InShowHead;

    private GameObject m_HeadObj;

    private CarRotation m_CarRotation;

    public bool IsActor;

    public bool IsPolice;

    private int m_HP;

    public Npc NpcRow;

    public int pointLockNpdId = -1;

    public bool beOverTake;

    /// <summary>
    /// Set from IsPolice in both the constructor and ResetNpcId, so police start unhittable unless
    /// other code changes this flag.
    /// </summary>
    public bool policeCanHit = true; // 设置撞警察是否被撞死。

    /// <summary>
    /// Multiplier for the next side jump in JumpToSide, which sets it back to 1 after use.
    /// HitRoadsize also passes it to ReduceFitSpeed.
    /// </summary>
    public float hitHorSpeed = 1.0f; // 调整被撞后侧移速度

    private List<NABase> m_NpcAiList;

    /// <summary>
    /// One effect loader per effect id. PlayFx and HitRoadsize reuse an entry by showing it again
    /// instead of loading a second copy.
    /// </summary>
    private Dictionary<int, FxLoder> m_mapFx = new Dictionary<int, FxLoder>();

    private GameObject m_FxObject;

    private bool m_InDie;

    /// <summary>
    /// ObjectData on the model. Its param goes to 1 when the car dies or drives in reverse, and
    /// back to 0 through ResetParam, ResetNpcId or SetIsReverse(false).
    /// </summary>
    private ObjectData m_objData;

    public bool MissileOverTake;

    private Material m_CurMat;

    public float lockFarLen;

    private bool m_IsReverse;

    /// <summary>
    /// Set by Release. FinishLoadNpc checks it so that an async load finishing after release
    /// creates nothing.
    /// </summary>
    private bool m_HasRelease;

    /// <summary>
    /// Sum of the road lengths CarMove reports through FinishMoveOneLoad. GetPosition adds it so
    /// the position covers all roads driven.
    /// </summary>
    private float m_BaseLenght;

    private GameObject m_ReverseIcon;

    private BoxCollider m_BoxCollider;

    private NpcRace m_NpcRace;

    public float hitNpcSpeed;

    public RoadType inRoadType;

    public float stayRoadSideTime;

    private Transform m_CarWheelL;
    private Transform m_CarWheelR;

    private NPCAnim m_NPCAnim;
    public NPCObject(int pNPCId, int pTemplateId, bool pIsActor = false)
    {
        m_NpcId = pNPCId;
        m_TemplateId = pTemplateId;
        // IsPolice is true when ToolMath.IntInValues reports 200 among the row's AIType values.
        NpcRow = CsvTable<Npc>.GetRow(m_TemplateId);
        m_HP = CsvTable<Npc>.GetRow(m_TemplateId).HP;
        m_CheckForwardList = new List<Transform>();
        IsPolice = ToolMath.IntInValues(NpcRow.AIType, 200);
        IsActor = pIsActor;
        // 警察默认不可被撞击
        policeCanHit = !IsPolice;
        NABase naBase = null;
        m_NpcAiList = new List<NABase>();
        // A race actor gets only the NpcRace behaviour and ignores the table's AIType list. Any
        // other NPC gets one behaviour per AIType, and types for which CreateNpcAi returns null
        // are dropped.
        if (IsActor && GKManager.CurGKObject().gkType == GKType.Race)
        {
            m_NpcRace = NABase.CreateNpcAi(NAType.Race, this) as NpcRace;
            // The race AI also goes in the list, so it updates, resets and releases with the
            // others. Every loop over m_NpcAiList still skips nulls.
            m_NpcAiList.Add(m_NpcRace);
        }
        else
        {
            foreach (int _type in NpcRow.AIType)
            {
                naBase = NABase.CreateNpcAi((NAType)_type, this);
                if (naBase != null)
                {
                    m_NpcAiList.Add(naBase);
                }
            }
        }
    }

    /// <summary>
    /// Widens or narrows both overtake boxes while keeping each inner edge in place. The left box
    /// is the child with negative local x; if there are several on one side, the last one wins.
    /// Missing either box, or a missing car body, leaves the boxes unchanged.
    /// </summary>
    public void SetNpcColliderSize(float scale)
    {
        if (m_CarBody == null)
        {
            return;
        }
        List<Transform> validList = new List<Transform>();
        ToolDispose.GetChilds(m_CarBody.transform, CarConst.OverTakeBox, ref validList);
        Transform leftTransform = null;
        Transform rightTransform = null;
        foreach (var item in validList)
        {
            if (item.localPosition.x < 0)
            {
                leftTransform = item;
            }
            else
            {
                rightTransform = item;
            }
        }
        if (leftTransform == null || rightTransform == null)
        {
            return;
        }
        var leftBox = leftTransform.gameObject.GetComponent<BoxCollider>();
        var rightBox = rightTransform.gameObject.GetComponent<BoxCollider>();

        // Width in the parent's space (size times local scale). It is scaled and capped at 4.
        var rightBoxSize = rightBox.size.x * rightTransform.localScale.x;
        var targetLen = rightBoxSize * scale;
        if (targetLen > 4)
        {
            targetLen = 4;
        }

        // startX is twice the inner edge (2x − w), so the new centre is the inner edge plus half
        // the new width. Example: x 1.5, width 1 and scale 3 give startX 2, targetLen 3 and centre
        // 2.5. The inner edge stays at 1 and the outer edge moves to 4.
        var startX = 2 * rightTransform.localPosition.x - rightBoxSize;
        var targetPositionX = (startX + targetLen) / 2;
        rightTransform.localPosition = new Vector3(targetPositionX, rightTransform.localPosition.y, rightTransform.localPosition.z);
        rightBox.size = new Vector3(targetLen / rightTransform.localScale.x, rightBox.size.y, rightBox.size.z);

        // The left box mirrors the right one's new centre, and the two share one size.
        leftTransform.localPosition = new Vector3(-targetPositionX, leftTransform.localPosition.y, leftTransform.localPosition.z);
        leftBox.size = rightBox.size;

    }
    /// <summary>
    /// 重置生成器数据
    /// </summary>
    /// <param name="pNpcId"></param>
    public void ResetNpcId(int pNpcId)
    {
        // Needs a loaded model, because m_objData, m_CarMove and m_BoxCollider are used without
        // null checks. Restores HP from the table and clears the death and overtake flags.
        m_NpcId = pNpcId;

        m_objData.objectId = pNpcId;
        m_objData.param = 0;
        m_InDie = false;
        beOverTake = false;
        m_HP = CsvTable<Npc>.GetRow(m_TemplateId).HP;
        m_CarMove.ResetHorLen();
        foreach (var item in m_NpcAiList)
        {
            if (item == null)
            {
                continue;
            }
            item.Reset();
            // This sits inside the loop, so the reverse icon is hidden only when at least one AI
            // entry is non-null.
            if (m_ReverseIcon)
            {
                m_ReverseIcon.SetActive(false);
            }
        }

        // 警察默认不可被撞击
        policeCanHit = !IsPolice;
        m_BaseLenght = 0;
        m_BoxCollider.enabled = true;
    }

    /// <summary>
    /// 加载模型
    /// </summary>
    public void LoadNpcModel()
    {
        Model model;
        int modelId = NpcRow.ModelID;
        // A race actor takes its model from the car chosen in NPCActor, after NPCActor.ResetActor.
        // Every other NPC uses its own row's ModelID.
        if (IsActor && GKManager.CurGKObject().gkType == GKType.Race)
        {
            NPCActor.ResetActor();
            Car car = CsvTable<Car>.GetRow(NPCActor.actorCarId);
            modelId = car.ModelID;
        }
        model = CsvTable<Model>.GetRow(modelId);
        // With no model row, the error is logged and no load starts, so FinishLoadNpc never runs
        // and all model-based fields stay null.
        if (model == null)
        {
            Debug.LogError("model is null(npcId:" + NpcRow.ID + ", modelId:" + modelId);
            return;
        }
        AssetManager.LoadAsync(this, model.AssetPath, FinishLoadNpc, 2);
    }

    public int NpcId
    {
        get
        {
            return m_NpcId;
        }
    }
    public int TemplateId
    {
        get { return m_TemplateId; }
    }

    public int HP
    {
        get { return m_HP; }
    }

    public int Ranking
    {
        get
        {
            return m_Ranking;
        }
        // Setting the rank also refreshes the floating label. RankingView does nothing until the
        // car body exists and the level shows rankings.
        set
        {
            m_Ranking = value;
            RankingView();
        }
    }

    public NPCAnim NPCAnimator { get { return m_NPCAnim; } }

    public GameObject MeshModel { get { return m_MeshModel; } }
    public GameObject ShadowModel { get { return m_ShadowModel; } }
    public GameObject NpcModel { get { return m_NPCModel; } }
    public Material NpcMat { get { return m_CurMat; } }
    public BoxCollider Collider { get { return m_BoxCollider; } set { m_BoxCollider = value; } }

    public void FinishLoadNpc(AssetResOut pAssetResout, params object[] pArgs)
    {
        // Release may run while the load is still pending. This guard keeps a released NPC from
        // creating a stray model.
        if (m_HasRelease)
        {
            return;
        }
        // 创建游戏对象
        m_NPCModel = pAssetResout.CreateGameObject();
        CharacterController _controller = m_NPCModel.GetComponent<CharacterController>();
        if (_controller != null)
        {
            _controller.enabled = false;
        }
        m_CarBody = ToolDispose.FirstChildLevel(m_NPCModel, 1);
        m_MeshModel = ToolDispose.FirstChildLevel(m_NPCModel, 3);
        Transform shadowTransform = ToolDispose.GetFuzzyChild(m_NPCModel.transform, "_shadow");
        if (shadowTransform == null)
        {
            Debug.LogError("shadow is null of npc " + TemplateId);
        }
        else
        {
            m_ShadowModel = shadowTransform.gameObject;
        }

        // The collider is looked up only under a child named "Box". If there is none,
        // m_BoxCollider stays null, and ResetNpcId later uses it without a check.
        Transform boxTransform = m_MeshModel.transform.FindChild("Box");
        if (boxTransform)
        {
            m_BoxCollider = boxTransform.GetComponent<BoxCollider>();
        }
        Transform mesh;
        if (IsActor)
        {
            mesh = ToolDispose.GetChild(m_NPCModel.transform, "Mesh");
            if (mesh != null)
            {
                // Actors get their own copy of the mesh material, so changes through NpcMat do not
                // affect other cars sharing that material.
                m_CurMat = new Material(mesh.renderer.material);
            }
            else
            {
                Debug.LogError("Material is null" + TemplateId);
            }
        }
        m_objData = m_NPCModel.AddComponent<ObjectData>();
        m_objData.objectId = NpcId;
        m_objData.objectType = ObjectType.NPC;
        m_objData.param = 0;
        m_CarMove = m_NPCModel.AddComponent<CarMove>();
        m_CarMove.isNpc = true;

        // Speed setup: a race actor uses NPCActor values, another actor uses its row, normal
        // traffic uses the player's max speed, and police use PlayerInfo values plus the pursuit
        // factor. Actors and police also have their overtake boxes hidden.
        if (IsActor)
        {
            if (GKManager.CurGKObject().gkType == GKType.Race)
            {
                m_CarMove.Init(NPCActor.actorMaxSpeed, NPCActor.actorAcc, NPCActor.actorMaxSpeed);
            }
            else
            {
                m_CarMove.Init(NpcRow.MaxSpeed, NpcRow.Acc, NpcRow.MaxSpeed);
            }
            CarDispose.ShowOverTakeBox(m_CarBody, false);
            m_CarMove.finishOneLoadHandle = FinishMoveOneLoad;
            m_CarMove.SetActorHorLimit();
        }
        else if (!IsPolice)
        {
            float maxSpeed = PlayerManager.GetPlayer().maxSpeed;
            m_CarMove.Init(maxSpeed, PlayerInfo.acc, maxSpeed);
        }
        else // police
        {
            m_CarMove.FixPlayerSpeed = Config.PursueSpeedBL;
            m_CarMove.Init(PlayerInfo.maxSpeed, PlayerInfo.acc, PlayerInfo.maxSpeed);
            // Police get a frozen, gravity-free Rigidbody and NPCEvent here. This is the same
            // setup AddNPCEvent applies to other cars when needed.
            Rigidbody rigidbody = m_NPCModel.AddComponent<Rigidbody>();
            rigidbody.useGravity = false;
            rigidbody.constraints = RigidbodyConstraints.FreezePosition;
            rigidbody.freezeRotation = true;
            m_NPCModel.AddComponent<NPCEvent>();
            CarDispose.ShowOverTakeBox(m_CarBody, false);
        }
        m_CarRotation = m_NPCModel.AddComponent<CarRotation>();
        m_CarRotation.Init();
        Transform childRoot = m_NPCModel.transform;
        m_CheckLeft = ToolDispose.GetChild(childRoot, "CheckLeft");
        m_CheckRight = ToolDispose.GetChild(childRoot, "CheckRight");
        m_CheckForwardList.Add(ToolDispose.GetChild(childRoot, "CheckForwardL"));
        m_CheckForwardList.Add(ToolDispose.GetChild(childRoot, "CheckForwardR"));
        // Applies a ShowHead call that came before the model existed.
        if (m_InShowHead)
        {
            ShowHead();
        }
        m_NPCAnim = m_NPCModel.AddComponent<NPCAnim>();
        m_NPCAnim.Init(m_NPCModel);
        if (IsRole)
        {
            m_CarWheelL = MeshModel.transform.FindChild("MochaL");
            m_CarWheelR = MeshModel.transform.FindChild("MochaR");
        }

        AddAnimator("Animator/NPC");

        AudioManager.Instance.PlayAudio(NpcRow.BirthMusic, -1);

        // Applies a pause requested before loading. Puase also stops the police sound, which the
        // PlayAudio call below may start again.
        if (m_IsPuase)
        {
            Puase(true);
        }
        RankingView();
        if (IsPolice)
        {
            AudioManager.Instance.PlayAudio(222, -1);
        }
        // The model starts inactive. ActorRepareMove shows actors at once through SetEnable(true);
        // other NPCs wait for a later SetEnable call.
        NpcModel.SetActive(false);
        ActorRepareMove();
        ShowOvertakeFx();
    }
    /// <summary>
    /// Only actors are affected. The car is placed at the section start, the stored road length is
    /// applied again, and the car is shown but paused so it waits for the start. Collision
    /// components are added first, because the NPCEvent fetched at the end must already exist.
    /// </summary>
    public void ActorRepareMove()
    {
        if (IsActor)
        {
            m_CarMove.transform.position = SectionDispose.StartPoint;
            m_CarMove.PrepareMove();
            SetToLen(m_InRoadLen, m_VerDis);
            SetEnable(true);
            Puase(true);
            AddNPCEvent();
            AddActorEvent();
            NPCEvent npcEvent = m_NPCModel.GetComponent<NPCEvent>();
            npcEvent.npcObject = this;
        }
    }
    /// <summary>
    /// Only race levels get the actor event, and it is never added twice.
    /// </summary>
    public void AddActorEvent()
    {
        if (GKManager.CurGKObject().gkType != GKType.Race)
        {
            return;
        }
        NPCActorEvent npcEvent = m_NPCModel.GetComponent<NPCActorEvent>();
        if (npcEvent == null)
        {
            NPCActorEvent actorNPCEvent = m_NPCModel.AddComponent<NPCActorEvent>();
            actorNPCEvent.npcObject = this;
        }
    }
    public void RemoveActorEvent()
    {
        NPCActorEvent npcEvent = m_NPCModel.GetComponent<NPCActorEvent>();
        if (npcEvent)
        {
            GameObject.Destroy(npcEvent);
        }
    }
    /// <summary>
    /// Safe to call more than once: each component is added only if it is missing. The Rigidbody is
    /// frozen in position and rotation, so it serves only for collision events.
    /// </summary>
    public void AddNPCEvent()
    {
        Rigidbody _rigidbody = m_NPCModel.GetComponent<Rigidbody>();
        if (_rigidbody == null)
        {
            _rigidbody = m_NPCModel.AddComponent<Rigidbody>();
            _rigidbody.useGravity = false;
            _rigidbody.constraints = RigidbodyConstraints.FreezePosition;
            _rigidbody.freezeRotation = true;
        }
        if (!m_NPCModel.GetComponent<NPCEvent>())
        {
            m_NPCModel.AddComponent<NPCEvent>();
        }
    }
    /// <summary>
    /// Destroy is deferred by Unity to the end of the frame, so the components can still be seen
    /// during the current frame.
    /// </summary>
    public void RemoveNPCEvent()
    {
        Rigidbody _rigidbody = m_NPCModel.GetComponent<Rigidbody>();
        if (_rigidbody != null)
        {
            GameObject.Destroy(_rigidbody);
        }
        NPCEvent npcEvent = m_NPCModel.GetComponent<NPCEvent>();
        if (npcEvent != null)
        {
            GameObject.Destroy(npcEvent);
        }
    }

    public void SetMoveSection(MoveSection pMoveSection)
    {
        m_CarMove.isNpc = true;
        m_CarMove.PrepareMove(pMoveSection);
    }

    /// <summary>
    /// Values are stored even before CarMove exists. StartMove receives true only for police.
    /// </summary>
    public void SetToLen(float pRoadLen, float pVerDis)
    {
        bool _IsPolice = true;
        m_InRoadLen = pRoadLen;
        m_VerDis = pVerDis;
        if (m_CarMove != null)
        {
            m_CarMove.SetToLen(pRoadLen, pVerDis);
            m_CarMove.StartMove(IsPolice == _IsPolice);
        }
    }

    /// <summary>
    /// Returns true when the car is already dying or dies from this hit. A reverse hit kills the
    /// car whatever its HP. Otherwise damage is ATK minus the row's DEF. Example: ATK 10, DEF 3 and
    /// HP 5 leave HP at −2, so the car dies. If ATK is below DEF, HP goes up.
    /// </summary>
    public bool HitNpc(int pATK, bool pHitByPlayer = true, bool pHitReverse = false)
    {
        if (m_InDie)
        {
            return true;
        }
        bool die = false;
        if (pHitReverse)
        {
            DoDie(pHitByPlayer);
            return true;
        }

        int _hitDelt = pATK - NpcRow.DEF;
        m_HP -= _hitDelt;
        // Actors never die from damage. They always take the survive branch: they leave
        // OverTakeCar's near list, play the jump animation and jump aside.
        if (m_HP <= 0 && !IsActor)
        {
            die = true;
            DoDie(pHitByPlayer);
        }
        else
        {
            OverTakeCar.RemoveNearNpc(NpcId);
            TimerEndHandle _end = m_NPCModel.GetComponent<NPCAnim>().ResetAnim;
            m_NPCModel.GetComponent<NPCAnim>().PlayJumpAnim(_end);
            JumpToSide();
        }
        return die;
    }

    /// <summary>
    /// Once m_InDie is set, further hits return at once. The hit animation's end callback,
    /// DestroyObject, asks NPCManager to delete this NPC. Only a player hit notifies the level, but
    /// the destroyed-car counters always go up.
    /// </summary>
    public virtual void DoDie(bool pHitByPlayer)
    {
        m_CarMove.FixPlayerSpeed = 1;
        m_objData.param = 1;
        NPCManager.TryResetParam(NpcId);
        m_InDie = true;
        if (pHitByPlayer)
        {
            NoticeNpcDie();
        }
        AudioManager.Instance.PlayAudio(Config.BumbAudio, -1);
        FxLoder _fx = new FxLoder();
        _fx.LoadFx(1003, m_MeshModel.transform, 1, true);
        m_NPCModel.GetComponent<NPCAnim>().PlayHitAnim(DestroyObject);
        GKInfo.AddDestoryCar();
        GKInfo.DestoryNpcInJingSu(1);
        if (m_ReverseIcon)
        {
            GameObject.Destroy(m_ReverseIcon);
        }
    }

    public void ResetParam()
    {
        m_objData.param = 0;
    }

    private void DestroyObject(params object[] args)
    {
        NPCManager.DeleteNpc(m_NpcId);
    }

    /// <summary>
    /// Each output is written only when its ray hits within pRayLen, so a miss leaves the caller's
    /// value as it was. Both rays use the probe's own right axis.
    /// </summary>
    public void GetLeftRightDis(int pRayLen, ref float pLeft, ref float pRight)
    {
        if (Physics.Raycast(m_CheckLeft.position, m_CheckLeft.right, out m_RayHit, pRayLen))
        {
            pLeft = m_RayHit.distance;
        }
        if (Physics.Raycast(m_CheckRight.position, m_CheckRight.right, out m_RayHit, pRayLen))
        {
            pRight = m_RayHit.distance;
        }
    }

    /// <summary>
    /// Returns on the first hit from either forward probe. pLayer is passed to Physics.Raycast as
    /// the layer mask.
    /// </summary>
    public bool FrontHasCar(int pRayLen, int pLayer)
    {
        foreach (var _check in m_CheckForwardList)
        {
            if (Physics.Raycast(_check.position, _check.forward, out m_RayHit, pRayLen, pLayer))
            {
                return true;
            }
        }
        return false;
    }

    public void JumpToSide()
    {
        // −1 marks no hit within 50 units, so any real hit distance counts as larger than a side
        // with no hit.
        float _leftDis = -1;
        float _rightDis = -1;

        GetLeftRightDis(50, ref _leftDis, ref _rightDis);

        // Both rays hitting at distance 0 kills the car instead of moving it.
        if (_leftDis == 0 && _rightDis == 0)
        {
            DoDie(true);
        }
        else
        {
            // With no hit on either side, the side is chosen from the current lateral offset.
            // HorLen > 0 sets left to 0, which is more than right's −1, so the speed is negative.
            // Any other offset gives a positive speed.
            if (_leftDis == _rightDis && _leftDis == -1)
            {
                if (m_CarMove.HorLen > 0)
                {
                    _leftDis = 0;
                }
                else
                {
                    _rightDis = 0;
                }
            }
            // The speed is negative when the left distance is larger. Example: left 12 and right 4
            // give −Config.BeHitSpeed.
            float _speed = _leftDis > _rightDis ? -Config.BeHitSpeed : Config.BeHitSpeed;
            m_CarMove.SetHorHitMove(_speed * hitHorSpeed);
            hitHorSpeed = 1.0f;
        }
    }

    /// <summary>
    /// Total distance: the position on the current road plus the lengths of finished roads.
    /// Example: roads of 200 and 150 finished and 30 into the current one gives 380.
    /// </summary>
    public float GetPosition()
    {
        if (m_CarMove == null)
        {
            return m_InRoadLen + m_BaseLenght;
        }
        return m_CarMove.GetPosition() + m_BaseLenght;
    }

    public float LenOfCurRoad()
    {
        if (m_CarMove == null)
        {
            return 0;
        }
        return m_CarMove.GetPosition();
    }

    /// <summary>
    /// Setting m_HasRelease makes FinishLoadNpc ignore a load that is still pending. The NPC is
    /// also removed from NPCBirthMgr's wait list so it is not spawned later.
    /// </summary>
    public void Release()
    {
        if (m_CarMove != null)
        {
            m_CarMove.Release();
        }
        m_CheckForwardList.Clear();
        GameObject.DestroyObject(m_NPCModel);
        m_NPCModel = null;

        if (IsPolice)
        {
            AudioManager.Instance.StopAudio(222);
        }
        foreach (var item in m_NpcAiList)
        {
            if (item == null)
            {
                continue;
            }
            item.Release();
        }
        m_NpcAiList.Clear();
        m_HasRelease = true;   // 使某些将要执行没有执行的动作不执行，从而避免将可能发生的默认错误。
        NPCBirthMgr.RemoveWaitNpc(this);
    }

    /// <summary>
    /// State is stored even before CarMove exists, and FinishLoadNpc applies it later. For police
    /// the looping sound 222 stops while paused and starts again on resume.
    /// </summary>
    public void Puase(bool pIsPuase)
    {
        m_IsPuase = pIsPuase;

        if (m_CarMove != null)
        {
            m_CarMove.Puase(m_IsPuase);
        }
        if (IsPolice)
        {
            if (pIsPuase)
            {
                AudioManager.Instance.StopAudio(222);
            }
            else
            {
                AudioManager.Instance.PlayAudio(222, -1);
            }
        }
    }

    /// <summary>
    /// Disabled and paused NPCs skip all AI updates.
    /// </summary>
    public void NpcUpdate(float pDisTime)
    {
        if (!m_Enable)
        {
            return;
        }
        if (m_IsPuase)
        {
            return;
        }

        foreach (var item in m_NpcAiList)
        {
            if (item != null)
            {
                item.NpcUpdate(pDisTime);
            }
        }
    }

    private void RankingView()
    {
        // A label is shown only when the car body exists, the rank is not 0 and the current level
        // uses the Ranking view.
        if (m_CarBody == null || Ranking == 0 || GKManager.CurGKObject() == null)
        {
            return;
        }

        if (GKManager.CurGKObject().actorView != ActorViewType.Ranking)
        {
            return;
        }
        if (m_LabText == null)
        {
            // The label is loaded at once, not through the async loader, and made only once. Its
            // text comes from the first child's TextMesh.
            AssetResOut _textIcon = AssetManager.LoadRightNow("labMsg", 5);
            GameObject _msgObj = _textIcon.CreateGameObject();
            _msgObj.transform.parent = GetHead();
            _msgObj.transform.localPosition = new Vector3(0, 0, 0);
            m_LabText = _msgObj.transform.GetChild(0).GetComponent<TextMesh>();
        }
        m_LabText.text = Ranking.ToString();
    }

    private Transform GetHead()
    {
        Transform _head = ToolDispose.GetChild(m_CarBody.transform, "Head");
        if (_head == null)
        {
            ToolLog.LogWarning(LogUser.All, "Can not find Point of Head in Npc of " + NpcRow.ModelID);
            // If the model has no "Head" point, the first grandchild of the model root is used
            // instead.
            _head = m_NPCModel.transform.GetChild(0).GetChild(0);
        }
        return _head;
    }

    private void FinishLoadTitle(AssetResOut pResout, params object[] pArgs)
    {
        if (m_NPCModel == null)
        {
            return;
        }
        Transform _head = GetHead();
        // Type 1 treats the asset as the rank text. Any other type parents it as a head icon 0.6
        // units above the head point.
        int _type = (int)pArgs[0];
        if (_type == 1)
        {
            GameObject _textIcon = pResout.CreateGameObject();
            _textIcon.transform.parent = _head;
            _textIcon.transform.localPosition = new Vector3(0, 0, 0);
            m_LabText = _textIcon.GetComponent<TextMesh>();
            RankingView();
        }
        else
        {
            m_HeadObj = pResout.CreateGameObject();
            m_HeadObj.transform.parent = _head;
            m_HeadObj.transform.localPosition = new Vector3(0, 0.6f, 0);
        }
    }

    public void ShowHead()
    {
        // The flag is set before the model check so that FinishLoadNpc can load the head asset
        // after loading.
        m_InShowHead = true;
        if (m_NPCModel == null)
        {
            return;
        }

        string _title = CsvTable<Npc>.GetRow(m_TemplateId).SceneHead;
        AssetManager.LoadAsync(this, _title, FinishLoadTitle, 2, 2);
    }

    public int GetUIHeadId()
    {
        int id = CsvTable<Npc>.GetRow(m_TemplateId).UIHeadID;
        // A UIHeadID of 0 or below falls back to 501.
        if (id <= 0)
        {
            Debug.Log("NO UIHeadId!");
            return 501;
        }
        return id;
    }


    private void NoticeNpcDie()
    {
        CarType _type = (CarType)NpcRow.Type;
        GKManager.Instance.DestoryNpc(_type);
    }

    public void AddAnimator(string path)
    {
        // Whether the Animator is new or already there, its controller is replaced with the one
        // loaded from Resources at the given path.
        if (m_MeshModel != null)
        {
            Animator anim = m_MeshModel.GetComponent<Animator>();
            if (!anim)
            {
                anim = m_MeshModel.AddComponent<Animator>();
                anim.runtimeAnimatorController = Resources.Load(path) as RuntimeAnimatorController;
            }
            else
            {
                anim.runtimeAnimatorController = Resources.Load(path) as RuntimeAnimatorController;
            }
        }
    }

    public void HorMoveTo(float pHorLen, float pSpeed)
    {
        if (m_CarMove == null)
        {
            return;
        }

        m_CarMove.HorMoveTo(pHorLen, pSpeed);
        // The turn animation follows the target's sign. A target of 0 counts as a left move.
        if (pHorLen > 0)
        {
            HorTurn(MoveType.Right);
        }
        else
        {
            HorTurn(MoveType.Left);
        }
    }

    public void SetHorHitMove(float pSpeed)
    {
        m_CarMove.SetHorHitMove(pSpeed);
    }

    public void StopMove()
    {
        if (m_CarMove != null)
        {
            m_CarMove.StopMove();
        }
    }

    public void EnterHorMove(MoveType pMoveType)
    {
        if (m_CarMove == null)
        {
            return;
        }
        // Sets a unit lateral speed: −1 for Left, +1 for anything else.
        if (pMoveType == MoveType.Left)
        {
            m_CarMove.SetHorSpeed(-1f);
        }
        else
        {
            m_CarMove.SetHorSpeed(1f);
        }
        HorTurn(pMoveType);
    }

    public void HorTurn(MoveType pMoveType)
    {
        if (m_CarRotation == null)
        {
            return;
        }
        m_CarRotation.SetCanTurn(true);
        if (pMoveType == MoveType.Left)
        {
            m_CarRotation.EnterTurnRight();
        }
        else
        {
            m_CarRotation.EnterTurnLeft();
        }
    }

    public void StopHorTurn()
    {
        if (m_CarMove != null)
        {
            m_CarMove.SetHorSpeed(0);
        }
        if (m_CarRotation != null)
        {
            m_CarRotation.StopTurn();
        }
    }

    /// <summary>
    /// Lateral and forward offsets of the car body. They return 0 before the model has loaded.
    /// </summary>
    public float GetHorLen()
    {
        if (m_CarBody == null)
        {
            return 0;
        }
        return m_CarBody.transform.localPosition.x;
    }

    public float GetVerLen()
    {
        if (m_CarBody == null)
        {
            return 0;
        }
        return m_CarBody.transform.localPosition.z;
    }

    /// <summary>
    /// Needs CarMove to exist. The stored pause state is applied again on every call. Disabling
    /// also destroys the reverse icon, so PlayReverseIcon must load it again later.
    /// </summary>
    public void SetEnable(bool pEnable)
    {
        m_Enable = pEnable;
        if (m_NPCModel != null)
        {
            m_NPCModel.SetActive(pEnable);
        }
        if (!pEnable)
        {
            if (m_ReverseIcon)
            {
                GameObject.Destroy(m_ReverseIcon);
            }
        }
        m_CarMove.Puase(m_IsPuase);
    }

    public bool IsInDie()
    {
        return m_InDie;
    }

    /// <summary>
    /// Police are never reused. Other NPCs can be reused only while alive and with a loaded model.
    /// </summary>
    public bool CanReUse()
    {
        if (IsPolice)
        {
            return false;
        }

        return !m_InDie && m_NPCModel != null;
    }

    public void ReduceCurSpeed(float pPercent)
    {
        if (m_CarMove != null)
        {
            m_CarMove.ReduceCurSpeed(pPercent);
        }
    }

    public void ReduceFitSpeed(float pPercent)
    {
        if (m_CarMove != null)
        {
            m_CarMove.ReduceFitSpeed(pPercent);
        }
    }

    public void Show(bool pShow)
    {
        if (m_CarBody != null)
        {
            m_CarBody.SetActive(pShow);
        }
    }

    /// <summary>
    /// Applies to traffic only. The new max is the player's max speed times Config.NPCSpeeds[1]
    /// when reversed or [0] otherwise. Example: player 100 and factor 0.6 give 60.
    /// </summary>
    public void ResetCurMaxSpeed()
    {
        if (IsActor || IsPolice)
        {
            return;
        }
        float _curSpeed = PlayerManager.GetPlayer().maxSpeed;
        if (IsReverse)
        {
            _curSpeed *= Config.NPCSpeeds[1];
        }
        else
        {
            _curSpeed *= Config.NPCSpeeds[0];
        }
        m_CarMove.ResetCurMaxSpeed(_curSpeed);
    }

    public void SetCurNpcMaxSpeed(float _maxSpeed)
    {
        m_CarMove.ResetCurMaxSpeed(_maxSpeed);
    }
    public MoveSection moveSection
    {
        get
        {
            return m_CarMove == null ? null : m_CarMove.moveSection;
        }
    }

    /// <summary>
    /// Visible only with a move section, a model and the enabled flag all present.
    /// </summary>
    public bool InShow()
    {
        if (moveSection == null)
        {
            return false;
        }
        if (NpcModel == null)
        {
            return false;
        }
        if (!m_Enable)
        {
            return false;
        }
        return true;
    }

    public void KillMove()
    {
        m_CarMove.KillMove();
    }

    public bool IsReverse
    {
        get
        {
            return m_IsReverse;
        }
    }

    /// <summary>
    /// 设置是否逆向行驶
    /// </summary>
    /// <param name="pIsReverse"></param>
    public void SetIsReverse(bool pIsReverse)
    {
        // m_IsReverse must be set before ResetCurMaxSpeed, which reads IsReverse to pick the speed
        // factor. Needs a loaded model and CarMove.
        m_IsReverse = pIsReverse;
        ResetCurMaxSpeed();
        if (m_IsReverse)
        {
            // Reverse driving turns the body 180°, flips the move direction, hides the overtake
            // boxes and adds collision components. The forward branch undoes each of these steps.
            m_objData.param = 1;
            m_CarMove.SetMoveDirection(-1);
            m_CarBody.transform.localEulerAngles = new Vector3(0, 180, 0);
            CarDispose.ShowOverTakeBox(m_CarBody, false);
            PlayReverseIcon();
            AddNPCEvent();
        }
        else
        {
            m_objData.param = 0;
            m_CarMove.SetMoveDirection(1);
            m_CarBody.transform.localEulerAngles = new Vector3(0, 0, 0);
            CarDispose.ShowOverTakeBox(m_CarBody, true);
            if (m_ReverseIcon)
            {
                GameObject.Destroy(m_ReverseIcon);
            }
            RemoveNPCEvent();
        }

    }

    public void ResetMove()
    {
        if (m_CarMove != null)
        {
            m_CarMove.ResetMove();
        }
    }

    public void EnterDrift(MoveType pMoveType)
    {
        m_CarRotation.StartDrift(pMoveType);
    }

    public void LevelDrift()
    {
        m_CarRotation.StopDrift();
    }

    public void SpeedScale(float pScale)
    {
        if (m_CarMove != null)
        {
            m_CarMove.SpeedScale(pScale);
        }
    }

    /// <summary>
    /// CarMove calls this each time one road ends (hooked only for actors), adding that road's
    /// length to the base distance.
    /// </summary>
    private void FinishMoveOneLoad(float pLastRoadLenght)
    {
        m_BaseLenght += pLastRoadLenght;
    }

    private void PlayReverseIcon()
    {
        // The icon is loaded once and then only toggled. SetEnable(false), DoDie and
        // SetIsReverse(false) destroy it, so the next call loads it again.
        if (m_ReverseIcon == null)
        {
            string path = CsvTable<Effect>.GetRow(3008).AssetPath;
            AssetManager.LoadAsync(this, path, LoadIcon, 2);
        }
        else
        {
            m_ReverseIcon.SetActive(true);
        }
    }

    private void LoadIcon(AssetResOut pResout, params object[] pArgs)
    {
        m_ReverseIcon = pResout.CreateGameObject();
        m_ReverseIcon.transform.parent = GetHead();
        // Shown at half scale, 0.35 units above the head point, with no rotation relative to it.
        m_ReverseIcon.transform.localScale = Vector3.one * 0.5f;
        m_ReverseIcon.transform.localPosition = new Vector3(0, 0.35f, 0);
        m_ReverseIcon.transform.localRotation = Quaternion.Euler(Vector3.zero);
    }

    /// <summary>
    /// True only for an actor in a race level. Only then does FinishLoadNpc look up the wheel
    /// transforms used by HitRoadsize.
    /// </summary>
    public bool IsRole
    {
        get
        {
            if (!IsActor)
            {
                return false;
            }
            if (GKManager.CurGKObject() == null)
            {
                return false;
            }
            return GKManager.CurGKObject().gkType == GKType.Race;
        }
    }

    // 选最内侧车道专用
    public bool NeedHitRoadsize()
    {
        // Only a race actor has m_NpcRace. For every other NPC these three calls return false or
        // do nothing.
        if (m_NpcRace == null)
        {
            return false;
        }
        return m_NpcRace.NeedHitRoadsize();
    }
    // 要捡道具
    public void PickProp()
    {
        if (m_NpcRace == null)
        {
            return;
        }
        m_NpcRace.PickProp();
    }
    // 放护盾
    public void TryUseShield()
    {
        if (m_NpcRace == null)
        {
            return;
        }
        m_NpcRace.TryUseShield();
    }

    private void PlayFx(int pFxId)
    {
        // No effect can be attached before the car body exists.
        if (m_CarBody == null)
        {
            return;
        }

        if (m_mapFx.ContainsKey(pFxId))
        {
            m_mapFx[pFxId].SetFxObjActive(true);
        }
        else
        {
            FxLoder _fx = new FxLoder();
            _fx.LoadFx(pFxId, m_CarBody.transform, true);
            m_mapFx.Add(pFxId, _fx);
        }
    }

    /// <summary>
    /// Only hides the effect. The loader stays in m_mapFx so it can be shown again.
    /// </summary>
    private void StopFx(int pFxId)
    {
        if (m_mapFx.ContainsKey(pFxId))
        {
            m_mapFx[pFxId].SetFxObjActive(false);
        }
    }

    /// <summary>
    /// 道具：改变速度。
    /// </summary>
    /// <param name="pSpeedScale"></param>
    /// <param name="pFxId"></param>
    /// <param name="pTime"></param>
    public void ChangeSpeedAndBack(float pSpeedScale, int pFxId, float pTime)
    {
        SpeedScale(pSpeedScale);
        PlayFx(pFxId);
        // After pTime the timer calls StopChangeSpeed with the scale and effect id. That applies
        // the reciprocal scale, for example 2 and then 0.5, and hides the effect.
        TimeManager.AddTimeBack(StopChangeSpeed, 0, pTime, 1, pSpeedScale, pFxId);
    }

    private void StopChangeSpeed(params object[] pArgs)
    {
        float _speedScale = (float)pArgs[0];
        int _fxId = (int)pArgs[1];
        SpeedScale(1 / _speedScale);
        StopFx(_fxId);
    }

    public void HitOrtherNpc()
    {
        // Slows the car by hitNpcSpeed and shows effect 1002 at a fixed offset on the car body.
        m_CarMove.ReduceCurSpeed(hitNpcSpeed);
        FxLoder _fx = new FxLoder();
        _fx.LoadFx(1002, m_CarBody.transform, 1, true);
        _fx.SexFxLocalVector3(new Vector3(0, 0.3f, 1.65f));
    }

    public void MoveToRoadSize()
    {
        // Steers to lateral +9 on a LeftCurve road, or −9 otherwise, at speed 4. LeaveRoadSize
        // goes back to ±7 and hides the roadside effect 3004.
        float _targetLen = inRoadType == RoadType.LeftCurve ? 9f : -9f;
        HorMoveTo(_targetLen, 4);
    }

    public void LeaveRoadSize()
    {
        float _targetLen = inRoadType == RoadType.LeftCurve ? 7f : -7f;
        HorMoveTo(_targetLen, 4);
        StopFx(3004);
    }

    public void HitRoadsize(MoveType pMoveType)
    {
        ReduceFitSpeed(hitHorSpeed);
        // Effect 3004 goes on the wheel on the hit side. For a move type other than Left or Right
        // the parent is null. The wheels exist only when IsRole was true at load.
        Transform _pTransform = null;
        if (pMoveType == MoveType.Left)
        {
            _pTransform = m_CarWheelL;
        }
        else if (pMoveType == MoveType.Right)
        {
            _pTransform = m_CarWheelR;
        }
        if (m_mapFx.ContainsKey(3004))
        {
            m_mapFx[3004].SetParent(_pTransform);
            m_mapFx[3004].SetFxObjActive(true);
        }
        else
        {
            FxLoder _fx = new FxLoder();
            _fx.LoadFx(3004, _pTransform, true);
            m_mapFx.Add(3004, _fx);
        }
    }

    /// <summary>
    /// 黑车
    /// </summary>
    public void SendMissile()
    {
        MissileFire.Instance.FireMissile(FireCar.NPC);
    }

    /// <summary>
    /// An NPC with no move section cannot count straights, so it is deleted instead.
    /// </summary>
    public void LessStraightCount(int pMaxIndex)
    {
        if (moveSection == null)
        {
            NPCManager.DeleteNpc(NpcId);
            return;
        }
        moveSection.LessStraightCount(pMaxIndex);
    }

    private void ShowOvertakeFx()
    {
        // Overtake effects are shown only while SceneManager.showOvertakeFx is on.
        if (!SceneManager.showOvertakeFx)
        {
            return;
        }
        string _path = CsvTable<Effect>.GetRow(3011).AssetPath;
        AssetManager.LoadAsync(this, _path, DoShowOvertakeFx, 2);
    }

    private void DoShowOvertakeFx(AssetResOut pAssetResout, params object[] pArgs)
    {
        GameObject _fx = null;
        List<Transform> overList = new List<Transform>();
        // One effect instance goes on each overtake box, centred and turned 90° about y.
        ToolDispose.GetChilds(m_CarBody.transform, CarConst.OverTakeBox, ref overList);
        foreach (Transform item in overList)
        {
            _fx = pAssetResout.CreateGameObject();
            if (_fx == null)
            {
                continue;
            }
            _fx.transform.parent = item;
            _fx.transform.localPosition = Vector3.zero;
            _fx.transform.localEulerAngles = new Vector3(0, 90, 0);
        }
    }
}
