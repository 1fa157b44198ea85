/*
 * Drives the player's car during a level: it loads the car prefab asynchronously, attaches
 * movement, rotation, physics and event components to the loaded hierarchy, and routes input,
 * drift, speed, health and effect events to them. ResetPlayer starts a load, and
 * FinishLoadCarModel and DoLoadModel complete it, so much of the code depends on m_RoleMove and
 * m_CarRotation and guards against them being null before the model is ready. FriendHelp snapshots
 * section, position, rotation, speed and base length into m_PlayerOldData, releases the car and
 * reloads it, and DoLoadModel restores that snapshot instead of placing the car at the start. The
 * held state of the left and right keys chooses between turning and drifting, and TimeManager
 * callbacks time drift entry, rotation return, the drift buff, death and weapon start.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PlayerObject
{
    private GameObject m_CarModel = null;
    private CarMove m_CarMove = null;
    private CarRotation m_CarRotation = null;
    private RoadType m_InRoadType = RoadType.Straight;
    private bool m_CanDrift = false;
    /// <summary>
    /// Object id of the closest NPC seen by CheckOverTake within Config.ZhiYinDis; -1 until one is
    /// seen.
    /// </summary>
    private int m_DisNpcId = -1;
    /// <summary>
    /// Total road length last reported through FinishMoveOneLoad; Position and GetPosition read it.
    /// </summary>
    private float m_AllRoadLen = 0f;
    /// <summary>
    /// Value of m_AllRoadLen when the current section was entered, so LenOfCurRoad is the distance
    /// driven in this section.
    /// </summary>
    private float m_AllLastLen = 0f;
    private MoveType m_MoveType = MoveType.None;
    private GameObject m_CarBody = null;
    private bool m_IsPuase = false;
    private CarFxType m_CarFxType = CarFxType.None;
    private GameObject m_FxObject = null;
    private Transform m_BinMoveFx = null;
    private Transform m_HitPoint = null;
    private RaycastHit m_RayHit;
    private bool m_RayHitNpc = false;
    /// <summary>
    /// Ray origins taken from the CheckForwardL and CheckForwardR children of each loaded model;
    /// Release clears it, so it holds only the current car's pair.
    /// </summary>
    private List<Transform> m_CheckForwardList = new List<Transform>();
    private GameObject m_AniModel = null;
    private GameObject m_NormalModel = null;
    private GameObject m_TransormModel = null;
    /// <summary>
    /// Selects which model MeshModel returns and which one RefreshMeshModel shows.
    /// </summary>
    private bool m_InTransorm = false;
    private bool m_InHide = false;
    private int m_CurSpeed = 0;
    private float m_CurSpeedBL = 0f;
    private float m_Position;
    private int m_HP = 0;
    private int m_MaxHP = 0;
    private int m_Atk = 0;
    private int m_BuffAtk = 0;
    private int m_Def = 0;
    private AudioObj m_AudioObj = null;
    private bool isDie = false;
    private float m_MaxSpeed;
    private float m_BaseLenght;
    private float m_DriftSpeed;
    private bool m_InDrift;
    private bool m_InFriend;
    /// <summary>
    /// Positional snapshot written by FriendHelp and read by index in DoLoadModel: 0 MoveSection, 1
    /// position, 2 euler angles, 3 speed as float, 4 base length. Both sides must keep the same
    /// order and types or the casts fail.
    /// </summary>
    private List<object> m_PlayerOldData;
    /// <summary>
    /// Previous value of m_CurMoveLen, so ReflashPosition can credit only the distance driven since
    /// its last call.
    /// </summary>
    private float m_LastMoveLen;
    private float m_CurMoveLen;
    private PlayerSideWipe m_PlayerSideWipe;
    public PlayerKinematics m_PlayerKinematics;
    private TimerEndHandle m_FinishLoadModel;
    private RoleMove m_RoleMove;
    /// <summary>
    /// Index of the section the car is on; EnterSpecial stores it in m_LastSectionIndex and sets it
    /// to 0, and LevelSpecial restores it.
    /// </summary>
    private int m_SectionIndex;
    private int m_LastSectionIndex;
    public int CarInHorLen;
    /// <summary>
    /// 1 while the key is held and 0 once released; with m_RightKey, this decides between turning
    /// and drifting.
    /// </summary>
    private int m_LeftKey;
    private int m_RightKey;
    public CarLights carLigths;
    public FxLoder SpeedLine;
    public FxLoder KillFxLoader;
    /// <summary>
    /// Set by AutoMove; afterwards FinishMoveOneLoad and ReflashPosition stop tracking distance,
    /// and ResetMove goes to CarMove instead of RoleMove.
    /// </summary>
    private bool m_InAutoMove;
    /// <summary>
    /// Counts calls whose section index differs from m_SectionIndex; the first loads the next
    /// section and the third commits the new index.
    /// </summary>
    private int m_RoadMarkCheckCount;
    /// <summary>
    /// When set before a friend reload, the car stays paused after the model loads; DoLoadModel
    /// clears it afterward.
    /// </summary>
    public bool m_IsLoadModelOverPause;

    public MoveType MoveType
    {
        get { return m_MoveType; }
        set { m_MoveType = value; }
    }



    /// <summary>
    /// 重置玩家
    /// </summary>
    public void ResetPlayer(TimerEndHandle pHandle)
    {
        m_BaseLenght = 0f;
        m_LeftKey = 0;
        m_RightKey = 0;
        m_MoveType = MoveType.None;
        // The old car is destroyed before the new load starts, so the player has no model until
        // FinishLoadCarModel runs.
        if (m_CarModel != null)
        {
            GameObject.DestroyObject(m_CarModel);
        }
        // Stored and invoked once near the end of DoLoadModel, then cleared.
        m_FinishLoadModel = pHandle;
        Model tModel = null;
        // A model id of zero or less, or an id with no table row, falls back to the default car
        // path.
        if (PlayerInfo.carModelId > 0)
        {
            tModel = CsvTable<Model>.GetRow(PlayerInfo.carModelId);
        }
        string tPath = tModel == null ? "ExportRes/Car/Car_Bee.unity3d" : tModel.AssetPath;
        AssetManager.LoadAsync(this, tPath, new LoadCallBack(FinishLoadCarModel),E_AssetType.E_Prefab);

        isDie = false;
        UnLimitSpeed();
    }

    public void ChangeCarInGame(int idCar)
    {
        // Remembers the previous model and selection before switching, so
        // recoveryBeforeChangeCarInEndGame can go back; a second change in a row overwrites the
        // remembered model.
        Car car = CsvTable<Car>.GetRow(idCar);
        PlayerInfo.carModelIdOld = PlayerInfo.carModelId;
        PlayerInfo.carModelId = car.ModelID;

        CarSave tempSave = Save.GetCarData();
        PlayerInfo.carSelectedOld = tempSave.selected;
        PlayerInfo.carSelected = idCar;
        Debug.Log("ChangeCarInGame new car=" + PlayerInfo.carSelected + ",Old=" + PlayerInfo.carSelectedOld);

        PlayerInfo.UseCar(idCar, 1);

        // Reloads the car in place through the friend path, so the new model keeps the current
        // section, position, rotation and speed.
        FriendHelp(null);


    }

    private void ShowCarFront(params object[] pArgs)
    {

        CameraEffectMgr.Instance.ShowCameraAnimation(3, false);
    }



    public void recoveryBeforeChangeCarInEndGame()
    {
        // Restores only when the model really changed and a valid previous id (1 or more) was
        // recorded.
        if (PlayerInfo.carModelId != PlayerInfo.carModelIdOld && PlayerInfo.carModelIdOld>=1)
        {
            CarSave tempSave = Save.GetCarData();
            PlayerInfo.carModelId = PlayerInfo.carModelIdOld;
        
            Debug.Log("recoveryBeforeChangeCarInEndGame new car=" + PlayerInfo.carModelId + ",Old=" + PlayerInfo.carModelIdOld);

            FriendHelp(null);

        }
    }

    public void ShowPortalEffect(float time)
    {
        // Passes the car body and the effect duration to PortalEffect.
        PortalEffectParam param = new PortalEffectParam();
        param.go = this.CarBody;
        param.time = time;
        PortalEffect tt = new PortalEffect(param);
    }

    /// <summary>
    /// Load callback for the car prefab. After a friend reload only the camera follow target is
    /// reset, so engine audio, the start notice and the drift rules from AfterLoadModel are not
    /// applied again.
    /// </summary>
    private void FinishLoadCarModel(AssetResOut pAssetResout, params object[] pArgs)
    {
        LoadProgress.AddProgress(1, 0.1f);
        DoLoadModel(pAssetResout);
        if (m_InFriend)
        {
            CamerFollow.ResetFollowObj();
        }
        else
        {
            AfterLoadModel();
        }
    }    

    public void SetCarSpeedTemp(float scale)
    {
        // Scales the top speed and the back top speed but not acceleration; for example base 100,
        // part bonus 20 and scale 1.5 give a top speed of 180 and a back top speed of 150.
        m_MaxSpeed = (PlayerInfo.maxSpeed + PeiJianDispose.instance.atbs.ms) * scale;
        float tAcc = PlayerInfo.acc + PeiJianDispose.instance.atbs.acc;
        float tBackMaxSpeed = PlayerInfo.maxSpeed*scale;
        m_RoleMove.InitSpecial(m_MaxSpeed, tAcc, tBackMaxSpeed, OnSpeedChange);
    }

    public int GetRotationDirectionOfRole()
    {
        // Returns 0 when no car is loaded.
        if (m_RoleMove == null)
            return 0;
        return m_RoleMove.GetRotateDirection();
    }

    private void DoLoadModel(AssetResOut pAssetResout)
    {
        m_CarModel = pAssetResout.CreateGameObject();

        if (PlayerInfo.isExtraPartVisible)
        {
            CarGlobal.ShowExtraPartDirect(m_CarModel.transform);
        }

        // The prefab is read by child depth: level 1 is the body, level 2 the root for the
        // transform model and level 3 the normal model.
        m_CarBody = ToolDispose.FirstChildLevel(m_CarModel, 1);
        m_AniModel = ToolDispose.FirstChildLevel(m_CarModel, 2);
        m_NormalModel = ToolDispose.FirstChildLevel(m_CarModel, 3);
        m_BinMoveFx = ToolDispose.GetChild(m_CarModel.transform, "moveFx");
        // MeshModel resolves to the normal model here, because m_InTransorm is false until
        // TryTransorm sets it.
        m_HitPoint = MeshModel.transform.FindChild("HitFx");

        // Gravity is off and position and rotation are frozen, so the physics step does not move
        // or turn the body; RoleMove positions it, and the Rigidbody lets the attached event
        // components receive collisions.
        Rigidbody tRigidbody = m_CarBody.AddComponent<Rigidbody>();
        tRigidbody.useGravity = false;
        tRigidbody.constraints = RigidbodyConstraints.FreezePosition;
        tRigidbody.freezeRotation = true;

        m_CarBody.AddComponent<AmmunitionEvent>();
        m_CarBody.AddComponent<PlayerEvent>();

        m_RoleMove = m_CarModel.AddComponent<RoleMove>();
        m_PlayerKinematics = m_CarBody.AddComponent<PlayerKinematics>();

        // Stats are base values plus part bonuses; for example maxSpeed 100 with a bonus of 20
        // gives 120, while the back top speed stays at the base 100.
        m_MaxSpeed = PlayerInfo.maxSpeed + PeiJianDispose.instance.atbs.ms;
        float tAcc = PlayerInfo.acc + PeiJianDispose.instance.atbs.acc;
        float tBackMaxSpeed = PlayerInfo.maxSpeed;
        m_Atk = PlayerInfo.ack + PeiJianDispose.instance.atbs.atk;

		m_MaxHP = PlayerInfo.hp + PeiJianDispose.instance.atbs.hp;
		// A freshly loaded car always starts at full health.
		m_HP = m_MaxHP;

        m_RoleMove.Init(m_MaxSpeed, tAcc, tBackMaxSpeed, OnSpeedChange);

        m_DriftSpeed = PlayerInfo.carProperty.lrdriftspeed;
        m_RoleMove.SetRotateSpeed(PlayerInfo.carProperty.lrspeed);

        CarDispose.ShowOverTakeBox(m_CarModel, false);

        m_CarRotation = m_CarModel.AddComponent<CarRotation>();
        m_CarRotation.Init();
        AmplifyMotionObjectBase mAmplifyMotionObjectBase = m_CarModel.AddComponent<AmplifyMotionObjectBase>();

        // On a normal load the car is paused and placed at the level's start and birth lengths;
        // something else must unpause it.
        if (!m_InFriend)
        {
            Puase(true);
            m_RoleMove.SetToLen(PlayerConst.StartLen, GKManager.CurGKObject().birthLen);
        }
        else
        {
            // Restores the snapshot taken by FriendHelp, in the order it was written.
            MoveSection tMoveSection = (MoveSection)m_PlayerOldData[0];
            Vector3 tPosition = (Vector3)m_PlayerOldData[1];
            Vector3 tEuler = (Vector3)m_PlayerOldData[2];
            float tMoveSpeed = (float)m_PlayerOldData[3];
            m_BaseLenght = (float)m_PlayerOldData[4];

            m_RoleMove.moveSection = tMoveSection;

            m_RoleMove.SetPosition(tPosition);
            m_RoleMove.transform.eulerAngles = tEuler;
            m_RoleMove.ResetEuler(tEuler.y);
            m_RoleMove.SetCurMoveSpeed(tMoveSpeed);
            // Cleared so a later normal load cannot reuse stale data.
            m_PlayerOldData.Clear();
            if (!m_IsLoadModelOverPause)
            {
                Puase(false);
            }
            m_IsLoadModelOverPause = false;
        }

        Transform tCarTm = m_CarModel.transform;
        // Both origins are added on every load; Release empties the list first, so it never holds
        // origins from a destroyed car.
        m_CheckForwardList.Add(ToolDispose.GetChild(tCarTm, "CheckForwardL"));
        m_CheckForwardList.Add(ToolDispose.GetChild(tCarTm, "CheckForwardR"));

        m_PlayerAnimator = m_CarBody.AddComponent<PlayerAnimator>();
        m_PlayerAnimator.LoadAnimator(m_NormalModel);

        Model tModel = null;
        // The transform model loads separately and arrives later in FinishLoadTransorm, so it may
        // be missing when TryTransorm is called.
        if (PlayerInfo.carTransormID != 0)
        {
            tModel = CsvTable<Model>.GetRow(PlayerInfo.carTransormID);
        }
        if (tModel != null)
        {
            AssetManager.LoadAsync(this, tModel.AssetPath, new LoadCallBack(FinishLoadTransorm),E_AssetType.E_Prefab);
        }

        GatFxManager.Instance.Init();

        Transform tMeshCarPlayer = ToolDispose.GetChild(MeshModel.transform, "Mesh");
        // Without the Mesh or WheelBL child the method stops here, skipping the tags, side wipe,
        // completion handle, materials, next section and lights set up below.
        if (tMeshCarPlayer == null)
        {
            Debug.LogError("Can not find Mesh form model of:" + pAssetResout.assetPath);
            return;
        }

        Transform tMeshCarWheel = ToolDispose.GetChild(MeshModel.transform, "WheelBL");

        if (tMeshCarWheel == null)
        {
            Debug.LogError("Can not find _meshCarWheel  form model of:" + pAssetResout.assetPath);
            return;
        }
        SetTagToPlayer("Box");
        SetTagToPlayer("BoxHead");

        m_PlayerSideWipe = m_CarBody.AddComponent<PlayerSideWipe>();

        // Runs only after every component and stat above is set, so the handle can use the new
        // car.
        if (m_FinishLoadModel != null)
        {
            m_FinishLoadModel();
        }
        m_FinishLoadModel = null;

        m_CarMaterial = tMeshCarPlayer.renderer.material;
        m_CarWheelMaterial = tMeshCarWheel.renderer.material;

        // Loads the section ahead once the car is in place.
        m_RoleMove.LoadNextSection(false);


        
        

        carLigths = new CarLights();
        
        Transform tLeftLight = MeshModel.transform.FindChild("LeftLight");
        Transform tRightLight = MeshModel.transform.FindChild("RightLight");
        // Each pair of lights is wired only when both children exist.
        if (tLeftLight && tRightLight)
            carLigths.SetHeadLights(tLeftLight.gameObject, tRightLight.gameObject);

        Transform tTaillightL = MeshModel.transform.FindChild("TaillightL");
        Transform tTaillightR = MeshModel.transform.FindChild("TaillightR");
        if (tTaillightL && tTaillightR)
            carLigths.SetBrakeLights(tTaillightL.gameObject, tTaillightR.gameObject);
        
        // The head light flag passed is the negation of IsNightSkyBox, and the brake lights start
        // off.
        bool isNight = SceneManager.GetCurSceneObj().IsNightSkyBox();
        carLigths.ShowHeadLights(!isNight);
        carLigths.TurnOffBrakeLights();
    }


    void SetTagToPlayer(string pBoxName)
    {
        // Only direct children of the normal model are searched; a missing child is skipped.
        Transform tMeshCarPlayer = m_NormalModel.transform.FindChild(pBoxName);
        if (tMeshCarPlayer)
            tMeshCarPlayer.tag = "Player";
    }

    private void AfterLoadModel()
    {
        // Story and CgShow levels skip the engine sound.
        if (GKManager.CurGKObject().gkType != GKType.story && GKManager.CurGKObject().gkType != GKType.CgShow)
        {
            GameObject tObj = AudioManager.Instance.Accelerator;
            // A missing audio object or AudioObj component returns here, so the start notice and
            // ResetCanDrift below are skipped too.
            if (tObj == null)
            {
                return;
            }
            m_AudioObj = tObj.GetComponent<AudioObj>();
            if (m_AudioObj == null)
            {
                return;
            }
            m_AudioObj.PlayAudio();
        }

        // Schedules NoticeStartGame through TimeManager instead of calling it immediately.
        TimeManager.AddTimeBack(NoticeStartGame, 0f, 1f);

        ResetCanDrift();
    }

    public void FriendHelp( TimerEndHandle pHandle)
    {
        // Makes the next DoLoadModel restore the snapshot instead of placing the car at the start.
        m_InFriend = true;

        m_PlayerOldData = new List<object>();
        // The section is copied because Release below tears down the RoleMove that owns it; a car
        // must already be loaded, since moveSection is null otherwise.
        MoveSection tMoveSection = moveSection.Copy();

        Vector3 tPosition = m_RoleMove.transform.position;
        Vector3 tEuler = m_RoleMove.transform.eulerAngles;
        Single tMoveSpeed = m_RoleMove.GetCurMoveSpeed();
        m_PlayerOldData.Add(tMoveSection);
        m_PlayerOldData.Add(tPosition);
        m_PlayerOldData.Add(tEuler);
        m_PlayerOldData.Add(tMoveSpeed);
        m_PlayerOldData.Add(m_BaseLenght);
        // Release must come before ResetPlayer so the old car is torn down before the new load
        // begins.
        Release();
        ResetPlayer(pHandle);
    }

    public float GetRoleSpeed()
    {
        return m_RoleMove.GetCurMoveSpeed();
    }

    public void FinishMoveOneLoad(float pRoadLenght, int pSectionIndex, float pEulerY)
    {
        // During auto move neither distance nor heading is updated, and in special sections only
        // the heading is.
        if (!m_InAutoMove)
        {
            if (!SectionMgr.inSpecial)
            {
                m_AllRoadLen = pRoadLenght;
            }
            ResetEuler(pEulerY);
        }
        // The section change takes three calls to commit. If the index is 4 and calls report 5,
        // call 1 records the section start and loads the next section, call 2 does nothing, and
        // call 3 sets the index to 5, creates the next road and resets the count; later calls with
        // 5 match and do nothing.
        if (m_SectionIndex != pSectionIndex)
        {
            ++m_RoadMarkCheckCount;
            if (m_RoadMarkCheckCount == 1)
            {
                if (!m_InAutoMove)
                {
                    if (!SectionMgr.inSpecial)
                    { 
                        m_AllLastLen = m_AllRoadLen;
                    }
                    NpcReverse.AddReverseNpc();
                    m_RoleMove.LoadNextSection(true);
                }
            }
            else if(m_RoadMarkCheckCount >= 3)
            {
                m_SectionIndex = pSectionIndex;
                SceneLoad.CreateNextRoad(1, true);
                m_RoadMarkCheckCount = 0; 
            }
        }
    }

    private void NoticeStartGame(params object[] pArgs)
    {
        // A hide requested before loading finished is applied now that the model exists.
        if (m_InHide)
        {
            HidePlayer();
        }
        SceneManager.FinishLoadPlayer();
        TryInWar();
    }

    private void FinishLoadTransorm(AssetResOut pAssetResout, params object[] pArgs)
    {
        m_TransormModel = pAssetResout.CreateGameObject();
        if (m_TransormModel == null)
        {
            return;
        }
        // The prefab's local position is kept while moving it under the animation root, so its
        // offset is not lost when it is reparented.
        Vector3 tLocalPos = m_TransormModel.transform.localPosition;
        m_TransormModel.transform.parent = m_AniModel.transform;
        m_TransormModel.transform.localPosition = tLocalPos;
        CarDispose.ShowOverTakeBox(m_TransormModel, false);
        // Hidden until TryTransorm switches to it.
        m_TransormModel.SetActive(false);
    }

    /// <summary>
    /// Any type other than Left counts as right.
    /// </summary>
    public void DownLeftRight(MoveType pMoveType)
    {
        bool isLeftRight = true;
        if (pMoveType == MoveType.Left)
        {
            m_LeftKey = 1;
            if (m_RightKey == 0)
            {
                isLeftRight = false;
            }
        }
        else
        {
            m_RightKey = 1;
            if (m_LeftKey == 0)
            {
                isLeftRight = false;
            }
        }
        // Both keys held means drift, started at once or after Config.StartDriftTime; for example
        // holding left and then pressing right sets both flags and drifts. A single key means a
        // turn.
        if (isLeftRight)
        {
            if (Config.StartDriftTime <= 0f)
            {
                EnterDrift();
            }
            else
            {
                TimeManager.AddTimeBack(EnterDrift, 0f, Config.StartDriftTime);
            }
        }
        else
        {
            EnterHorMove(pMoveType);
        }
    }

    public void UpLeftRight(MoveType pMoveType)
    {
        // Cancels a drift that is still waiting on its delay.
        TimeManager.RemoveTimeBack(EnterDrift);
        MoveType tMoveType = MoveType.None;
        if (pMoveType == MoveType.Left)
        {
            m_LeftKey = 0;
            if (m_RightKey != 0)
            {
                tMoveType = MoveType.Right;
            }
        }
        else
        {
            m_RightKey = 0;
            if (m_LeftKey != 0)
            {
                tMoveType = MoveType.Left;
            }
        }
        // Releasing one key while the other is still held turns toward the held side instead of
        // going straight.
        if (tMoveType == MoveType.None)
        {
            LevelHorMove();
        }
        else
        {
            EnterHorMove(tMoveType);
        }
    }

    public void EnterHorMove(MoveType pMoveType)
    {
        // Any drift ends before a turn starts.
        LevelDrift();
        if (m_MoveType == pMoveType)
        {
            return;
        }
        // The type is stored before the null check, so key state stays current even while no car
        // is loaded.
        m_MoveType = pMoveType;
        if (m_RoleMove == null || m_CarRotation == null)
        {
            return;
        }
        // Left gives rotate direction -1 and right gives 1.
        if (m_MoveType == MoveType.Left)
        {
            m_RoleMove.SetRotateDirection(-1);
            m_CarRotation.EnterTurnRight();
        }
        else
        {
            m_RoleMove.SetRotateDirection(1);
            m_CarRotation.EnterTurnLeft();
        }
        // Rotation return is allowed only 0.5 after the turn began; the old timer is removed first
        // so only one is pending. Releasing before then skips SetBackRotation in LevelHorMove.
        m_CanBackRotation = false;
        TimeManager.RemoveTimeBack(SetCanBackRotation);
        TimeManager.AddTimeBack(SetCanBackRotation, 0f, 0.5f);
    }

    public void LevelHorMove()
    {
        if (m_MoveType == MoveType.None)
        {
            return;
        }
        if (m_CanBackRotation)
        {
            m_CanBackRotation = false;
            m_RoleMove.SetBackRotation(m_MoveType);
        }
        m_MoveType = MoveType.None;
        if (m_RoleMove == null || m_CarRotation == null)
        {
            return;
        }
        m_RoleMove.SetRotateDirection(0);
        m_CarRotation.StopTurn();
        LevelDrift();
    }

    public void StopDrift()
    {
        LevelDrift();
    }

    public bool InTurnRoad
    {
        get
        {
            if (m_RoleMove == null)
            {
                return false;
            }
            return m_RoleMove.InTurnRoad;
        }
        set
        {
            if (m_RoleMove == null)
            {
                return;
            }
            m_RoleMove.InTurnRoad = value;
            // Story conditions are refreshed only when entering a turn road.
            if (value)
            {
                StoryManager.RefreshCondition();
            }
        }
    }

    public RoadType InRoadType
    {
        get { return m_InRoadType; }
        set
        {
            m_InRoadType = value;
            // Re-sends the last speed so the UI and engine pitch refresh after the road type
            // changes.
            OnSpeedChange(m_CurSpeed, m_CurSpeedBL);
        }
    }

    private void OnSpeedChange(int pCurSpeed, float pSpeedBL)
    {
        // While paused, speed updates are dropped, so the cached speed, engine pitch and UI keep
        // their last unpaused values.
        if (m_IsPuase)
        {
            return;
        }
        m_CurSpeed = pCurSpeed;
        m_CurSpeedBL = pSpeedBL;
        if (m_AudioObj != null)
        {
            m_AudioObj.PitchChange(pSpeedBL);
        }
        UIManager.GetUI<UIGame>().UpdateSpeed(ref pCurSpeed);
    }

    /// <summary>
    /// Set by a timer once a drift has lasted Config.DriftTime; LevelDrift grants
    /// Config.AfterDriftBuff only when it is true.
    /// </summary>
    bool m_HasDriftBuff = false;

    /// <summary>
    /// 进入漂移
    /// </summary>
    private void EnterDrift(object[] pArg = null)
    {
        if (m_InDrift)
        {
            return;
        }
        if (SectionMgr.inSpecial)
        {
            return;
        }
        if (!m_CanDrift)
        {
            return;
        }
        // Nitrogen and drift are never active together; starting a drift ends nitrogen.
        if (NitrogenMgr.Instance.GetIsNitrogen())
        {
            NitrogenMgr.Instance.StopNitrogen();
        }
        m_InDrift = true;
        if (m_CarRotation != null)
        {
            m_CarRotation.StartDrift(m_MoveType);
        }
        if (m_RoleMove != null)
        {
            m_RoleMove.TurnFrontWheel(InRoadType);
            if (!Fly.isInFly)
            { 
                // The drift effect is skipped while flying, though the drift itself still starts.
                EnterMoveFx(CarFxType.Drift);
            }
            m_RoleMove.SetRotateSpeed(PlayerInfo.carProperty.lrdriftspeed);
            m_RoleMove.SetDrift(true);
        }

        // Resetting the flag and restarting the timer means each drift is timed from its own
        // start.
        m_HasDriftBuff = false;

        carLigths.TurnOnBrakeLights();

        TimeManager.RemoveTimeBack(SetHasDriftBuff);
        TimeManager.AddTimeBack(SetHasDriftBuff, 0f, Config.DriftTime);
    }

    private void SetHasDriftBuff(params object[] pArgs)
    {
        m_HasDriftBuff = true;
    }


    /// <summary>
    /// 离开漂移
    /// </summary>
    private void LevelDrift(object pArg = null)
    {
        if (!m_InDrift)
        {
            return;
        }
        m_InDrift = false;
        if (m_CarRotation != null)
        {
            m_CarRotation.StopDrift();
        }
        if (m_RoleMove != null)
        {
            EnterMoveFx(CarFxType.Straight);
            m_RoleMove.TurnFrontWheel(RoadType.Straight);
            m_RoleMove.SetRotateSpeed(PlayerInfo.carProperty.lrspeed);
            m_RoleMove.SetDrift(false);
        }

        // A drift that ends before Config.DriftTime passes gets no buff.
        if (m_HasDriftBuff)
        {
            BuffManager.Instnace.UseBuff(Config.AfterDriftBuff, 0f);
        }

        carLigths.TurnOffBrakeLights();
    }

    private void SetInLevelDrift(object pArg = null)
    {
        m_InDrift = false;
    }

    public void ReduceCurSpeed(float pPercent)
    {
        m_RoleMove.ReduceCurSpeed(pPercent);
        // Brake lights flash with argument 1 to show the slowdown.
        carLigths.TurnOnBrakeLights(1);

    }

    public float GetPosition()
    {
        // Adds 0.5 to the raw distance that Position returns.
        return m_AllRoadLen + 0.5f;
    }

    public void ReflashPosition()
    {
        if (m_InAutoMove)
        {
            return;
        }
        // The reading always advances m_LastMoveLen, so distance driven while drifting or in a
        // special section is dropped, not credited later; for example last 100 and now 130 while
        // drifting adds nothing and the baseline becomes 130.
        m_CurMoveLen = Position();
        if (!inDrift && !SectionMgr.inSpecial)
        {
            GKInfo.AddMoveLen(m_CurMoveLen - m_LastMoveLen);
        }
        m_LastMoveLen = m_CurMoveLen;
    }

    public float Position()
    {
        return m_AllRoadLen;
    }

    public float LenOfCurRoad()
    {
        return m_AllRoadLen - m_AllLastLen;
    }

    public void ChangeMoveBuff(BuffInfo pBuffInfo)
    {
        if (m_RoleMove != null)
        {
            m_RoleMove.ChangeMoveBuff(pBuffInfo);
        }
        // Replaces the previous buff attack rather than adding to it, truncating each part; for
        // example attack 50, PerImpact 0.2 and Impact 5 give 10 + 5 = 15, so GetAtk returns 65.
        m_BuffAtk = (int)(m_Atk * pBuffInfo.PerImpact);
        m_BuffAtk += (int)pBuffInfo.Impact;
    }


    public int GetBodyDirection()
    {
        return -1;
    }

    public void StopMove(bool pNotMoveForever = false)
    {
        // Setting the pause flag also makes OnSpeedChange ignore updates until Puase(false).
        m_IsPuase = true;
        if (m_RoleMove != null)
        {
            m_RoleMove.StopMove();
        }
        if (m_FxObject != null)
        {
            m_FxObject.SetActive(false);
        }
        if (m_AudioObj != null)
        {
            m_AudioObj.PauseAudio();
        }
        // Disabling RoleMove stops its updates entirely; Puase(false) does not re-enable it.
        if (pNotMoveForever && m_RoleMove != null)
        {
            m_RoleMove.enabled = false;
        }
    }

    PlayerAnimator m_PlayerAnimator = null;

    public PlayerAnimator playerAnimator
    {
        get { return m_PlayerAnimator; }
    }

    public GameObject CarBody
    {
        get { return m_CarBody; }
    }

    public GameObject CarModel
    {
        get { return m_CarModel; }
    }

    public GameObject MeshModel
    {
        // Returns null when transformed before the transform model has loaded.
        get { return m_InTransorm ? m_TransormModel : m_NormalModel; }
    }

    public Transform GetHitPonit()
    {
        return m_HitPoint;
    }

    public void Puase(bool pIsPuase)
    {
        m_IsPuase = pIsPuase;
        if (m_RoleMove != null)
        {
            m_RoleMove.Puase(m_IsPuase);
        }
    }

    public void Release()
    {
        // Deactivates the shared fade object as part of teardown.
        FadeManager.m_Fade.SetActive(false);
        if (m_RoleMove != null)
        {
            m_RoleMove.Release();
        }
        m_CarRotation = null;
        m_NormalModel = null;
        m_TransormModel = null;
        m_InTransorm = false;
        // m_RoleMove and m_CarBody are not cleared, but the objects they refer to are destroyed
        // with the car.
        GameObject.DestroyObject(m_CarModel);
        m_CheckForwardList.Clear();
        if (m_AudioObj != null)
        {
            m_AudioObj.StopAudio();
        }
    }

    public GameObject BinMoveFx
    {
        get { return m_BinMoveFx.gameObject; }
    }

    private void EnterMoveFx(CarFxType pCarFxType)
    {
        // Skips a reload of the effect already active, and does nothing for a model without a
        // moveFx child.
        if (m_CarFxType == pCarFxType || m_BinMoveFx == null)
        {
            return;
        }
        m_CarFxType = pCarFxType;
        int tEffectId = PlayerConst.CarFxTypeDict[m_CarFxType];
        string tAssetPath = CsvTable<Effect>.GetRow(tEffectId).AssetPath;
        // The requested type travels with the load, so FinishLoadMoveFx can spot a result that is
        // no longer wanted.
        AssetManager.LoadAsync(this, tAssetPath, new LoadCallBack(FinishLoadMoveFx),E_AssetType.E_Prefab, m_CarFxType);
    }

    private void FinishLoadMoveFx(AssetResOut pAssetResout, params object[] pArgs)
    {
        // If another effect was requested while this one loaded, for example drift and then
        // straight, the older result is dropped.
        if (m_CarFxType != (CarFxType)pArgs[0])
        {
            return;
        }
        if (m_FxObject != null)
        {
            GameObject.DestroyObject(m_FxObject);
        }
        m_FxObject = pAssetResout.CreateGameObject();
        if (m_FxObject != null)
        {
            m_FxObject.transform.parent = m_BinMoveFx;
            m_FxObject.transform.localPosition = new Vector3(0f, 0f, 0f);
            m_FxObject.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
        }
    }

    public void CheckOverTake()
    {
        m_RayHitNpc = false;
        // Rays run from each origin along its forward axis up to Config.OverTakeDis on the car
        // layer; the first hit wins.
        foreach (Transform tTransform in m_CheckForwardList)
        {
            if (Physics.Raycast(tTransform.position, tTransform.forward, out m_RayHit, Config.OverTakeDis, CarConst.CarLayer))
            {
                m_RayHitNpc = true;
                break;
            }
        }
        if (!m_RayHitNpc)
        {
            return;
        }
        ObjectData tObjectData = m_RayHit.collider.gameObject.transform.root.GetComponent<ObjectData>();
        // Objects whose ObjectData param is 1 are ignored.
        if (tObjectData == null || tObjectData.param == 1)
        {
            return;
        }
        OverTakeCar.NearCar(tObjectData.objectId);
        if (tObjectData.objectId != m_DisNpcId && m_RayHit.distance <= Config.ZhiYinDis)
        {
            m_DisNpcId = tObjectData.objectId;
        }
    }

    public bool InDrift()
    {
        // Reads drift from CarRotation; the inDrift property reads this object's own flag instead.
        if (m_CarRotation == null)
        {
            return false;
        }
        return m_CarRotation.InDrift;
    }


    public void HitNpc(float pReduceSpeed = 0F)
    {
        // Zero means use Config.HitDropSpeed.
        if (pReduceSpeed != 0F)
        {
            ReduceCurSpeed(pReduceSpeed);
        }
        else
        {
            ReduceCurSpeed(Config.HitDropSpeed);
        }
        // Pauses only RoleMove for Config.HitStopTime; m_IsPuase stays unchanged, so speed updates
        // still reach the UI.
        if (Config.HitStopTime != 0f)
        {
            m_RoleMove.Puase(true);
            TimeManager.AddTimeBack(SetNotHitNpc, 0f, Config.HitStopTime);
        }
    }

    private void SetNotHitNpc(params object[] pArgs)
    {
        if (m_RoleMove != null)
        {
            m_RoleMove.Puase(false);
        }
    }


    public float GetHorLen()
    {
        // Returns 0 until the car body exists.
        if (CarBody == null)
        {
            return 0f;
        }
        return PlayerDispose.GetPlayerHorLen();
    }


    public bool TryTransorm()
    {
        // Only a configured transform id is checked; if the model has not loaded yet,
        // RefreshMeshModel changes nothing.
        if (PlayerInfo.carTransormID <= 0)
        {
            return false;
        }
        m_InTransorm = true;
        RefreshMeshModel();
        OnSpeedChange(m_CurSpeed, m_CurSpeedBL);
        return true;
    }

    public void StopTransorm()
    {
        m_InTransorm = false;
        RefreshMeshModel();
        OnSpeedChange(m_CurSpeed, m_CurSpeedBL);
    }

    public bool InTransorm
    {
        get { return m_InTransorm; }
    }

    private void RefreshMeshModel()
    {
        GameObject tLeftModel = null;
        GameObject tRightModel = null;
        if (m_InTransorm)
        {
            tLeftModel = m_TransormModel;
            tRightModel = m_NormalModel;
        }
        else
        {
            tLeftModel = m_NormalModel;
            tRightModel = m_TransormModel;
        }
        // The model to show is activated and the other hidden; when the model to show is missing,
        // both stay as they are.
        if (tLeftModel == null)
        {
            return;
        }
        if (tRightModel != null)
        {
            tRightModel.SetActive(false);
        }
        tLeftModel.SetActive(true);
    }

    public float GetCurMoveSpee()
    {
        return m_RoleMove == null ? 0 : m_RoleMove.GetCurMoveSpeed();
    }
    public void HidePlayer()
    {
        // The flag is kept even before load so NoticeStartGame can hide the car once it exists.
        m_InHide = true;
        if (m_RoleMove != null)
        {
            m_CarModel.SetActive(false);
            StopMove();
        }
    }
    public bool InHide()
    {
        return m_InHide;
    }

    public float GetTargetSpeed()
    {
        // Falls back to the cached integer speed when no car is loaded.
        return m_RoleMove == null ? m_CurSpeed : m_RoleMove.CurTargetSpeed;
    }

    private GameObject m_MonsterDestoryWall = null;


    public void OpenMonsterDestoryWall()
    {
        if (m_CarModel == null)
            return;
        // The wall is created once from Resources and then reused by toggling it active.
        if (m_MonsterDestoryWall != null)
        {
            m_MonsterDestoryWall.SetActive(true);
        }
        else
        {
            UnityEngine.Object tMonsterDestoryWallObj = Resources.Load("Cars/MonsterDestoryWall", typeof(GameObject));
            if (tMonsterDestoryWallObj == null)
            {
                Debug.LogError("can not find Cars/MonsterDestoryWall");
                return;
            }
            m_MonsterDestoryWall = GameObject.Instantiate(tMonsterDestoryWallObj) as GameObject;
            m_MonsterDestoryWall.transform.parent = m_RoleMove.transform;
            // Placed 1.5 above and 19 back along RoleMove's local axes.
            m_MonsterDestoryWall.transform.localPosition = new Vector3(0, 1.5f, -19);
            m_MonsterDestoryWall.transform.localEulerAngles = Vector3.zero;
        }
    }

    public void CloseMonsterDestoryWall()
    {
        if (m_MonsterDestoryWall != null)
        {
            m_MonsterDestoryWall.SetActive(false);
        }
    }

    public int HP
    {
        get
        {
            return m_HP;
        }
        set
        {
            m_HP = value;

            // Death is handled only during a war level and only once per death: isDie blocks
            // repeats until HP rises above 0. Death plays the kill effect, stops shooting, cuts
            // speed and schedules PlayerDie.
            if (m_HP <= 0)
            {
                if (GKManager.InWar)
                {
                    if (isDie)
                        return;
                    isDie = true;
                    if (isDie)
                    {

                        KillFxLoader = new FxLoder();
                        KillFxLoader.LoadFx(2020, MeshModel.transform, true);
                        
                        ShootManager.Instance.StopPlayerShoot(Save.GetWeaponSaveData().CurrentId);
                        ReduceCurSpeed(0.1f);
                    }
                    TimeManager.AddTimeBack(PlayerDie, 0, 2f);
                }
            }
            else
            {
                // Healed (a revive), so a later death is handled again.
                isDie = false;
            }

            // Runs on every assignment, including heals.
            GKManager.Instance.HitByMonster();

        }
    }

    public int MaxHP
    {
        get { return m_MaxHP; }
        set { m_MaxHP = value; }
    }

    public int GetAtk()
    {
        return m_Atk + m_BuffAtk;
    }

    public int GetDef()
    {
        return m_Def;
    }

    public void EnterWar()
    {
        // Weapons load only in a war level, then shooting starts after a further delay in
        // LoadWeapon.
        if (!GKManager.CurGKObject().InWar())
            return;
        TimeManager.AddTimeBack(LoadWeapon, 0, 1.5f);
    }

    public void LoadWeapon(params object[] args)
    {
        int temp = Save.GetWeaponSaveData().CurrentId;
        // The weapon level is looked up by the current id as a string key.
        int lv = Save.GetWeaponSaveData().WeaponUserDataDict[temp.ToString()].Lev;
        ShootManager.Instance.UseWeapon(temp, lv);
        TimeManager.RemoveTimeBack(LoadWeapon);
        TimeManager.AddTimeBack(StartShoot, 0, 0.7f);
    }
    public void StartShoot(params object[] args)
    {
        ShootManager.Instance.ContinuePlayerShoot(Save.GetWeaponSaveData().CurrentId);
        TimeManager.RemoveTimeBack(StartShoot);
    }
    private void PlayerDie(params object[] pArgs)
    {
        // HP is checked again, so a revive before the timer fires keeps the level running.
        if (m_HP <= 0)
        {
            GKManager.GKStop(true);

        }

        TimeManager.RemoveTimeBack(PlayerDie);
    }

    public MoveSection moveSection
    {
        get { return m_RoleMove == null ? null : m_RoleMove.moveSection; }
    }

    //-------对外开放参数-------

    public bool inDrift
    {
        get { return m_InDrift; }
    }

    public bool IsClimbing()
    {
        return m_RoleMove.IsClimbing;
    }

    public float maxSpeed
    {
        get { return m_MaxSpeed; }
    }

    public void ResetMove()
    {
        // Outside auto move RoleMove resets; in auto move CarMove does.
        if (!m_InAutoMove)
        {
            m_RoleMove.ResetMove();
        }
        else if (m_CarMove != null)
        {
            m_CarMove.ResetMove();
        }
    }

    public bool NeedResetMove()
    {
        // True when the car is outside the box of plus or minus AreaX and AreaZ, bounds included;
        // with AreaX 500, x = -500 already needs a reset.
        Vector3 tPos = CarModel.transform.position;
        if (tPos.x <= -SectionDispose.AreaX)
            return true;
        tPos = CarModel.transform.position;
        if (tPos.x >= SectionDispose.AreaX)
            return true;
        tPos = CarModel.transform.position;
        if (tPos.z <= -SectionDispose.AreaZ)
            return true;
        if (CarModel.transform.position.z >= SectionDispose.AreaZ)
            return true;
        return false;
    }


    public float CurAccelerate
    {
        get { return m_RoleMove == null ? 0 : m_RoleMove.CurAccelerate; }
    }

    public PlayerSideWipe cPlayerSideWipe
    {
        get { return m_PlayerSideWipe; }
    }


    public void EnterSpecial()
    {
        // The section index is parked and zeroed while in the special section, and LevelSpecial
        // restores it.
        m_LastSectionIndex = m_SectionIndex;
        m_SectionIndex = 0;

        m_RoleMove.ChangeToMove();
        m_MoveType = MoveType.None;
        m_RoleMove.SetRotateDirection(0);
        m_CarRotation.StopTurn();
        LevelDrift();
        
        TryInWar();
        
        // Keys are cleared so a key held on entry does not resume a turn or drift.
        m_LeftKey = 0;
        m_RightKey = 0;
    }

    public void LevelSpecial()
    {
        m_SectionIndex = m_LastSectionIndex;

        m_RoleMove.BackToMove();
        m_RoleMove.SetRotateDirection(0);
        
        TryInWar();
        
        m_LeftKey = 0;
        m_RightKey = 0;

    }

    public void InHorLimit()
    {
    }

    public void OutHorLimit()
    {
    }


    private Material m_CarMaterial;
    private Material m_CarWheelMaterial;

    public Material GetCarMaterial()
    {
        return m_CarMaterial;
    }

    public Material GetCarWheelMaterial()
    {
        return m_CarWheelMaterial;
    }

    public void CollisionEnter(Collision pCollision)
    {
        if (m_RoleMove != null)
        {
            m_RoleMove.CollisionEnter(pCollision);
        }
    }

    public void CollisionExit(Collision pCollision)
    {
        if (m_RoleMove != null)
        {
            m_RoleMove.CollisionExit(pCollision);
        }
    }

    public void ResetEuler(float pMiddleValue)
    {
        if (m_RoleMove != null)
        {
            m_RoleMove.ResetEuler(pMiddleValue);

        }
    }

    //进入锁定状态
    public void TryInWar()
    {
        // Special sections lock the car the same way a war level does.
        Boolean tInWar = GKManager.CurGKObject().InWar() || SectionMgr.inSpecial;
        if (m_RoleMove != null)
        {
            m_RoleMove.TryInWar(tInWar);
        }
        if (m_CarRotation != null)
        {
            m_CarRotation.SetCanTurn(tInWar);
        }
        
        
        if (tInWar)
        {
            LimitSpeed();
        }
    }

    public void ClearKey()
    {
        m_LeftKey = 0;
        m_RightKey = 0;
        LevelHorMove();
        LevelDrift();
    }

    public void ResetCanDrift()
    {
        GKType tGKType = GKManager.CurGKObject().gkType;
        List<GKType> tTypeList = new List<GKType> {GKType.DestoryMS, GKType.LessHP, GKType.BeHitNum, GKType.SPTime, GKType.DestoryBoss};
        // Drift is turned off for the listed level types and on for every other type.
        m_CanDrift = !tTypeList.Contains(tGKType);
    }

    bool m_CanBackRotation = false;

    private void SetCanBackRotation(params object[] pArgs)
    {
        m_CanBackRotation = true;
    }

    public bool FrontHasNpc(float pDistance)
    {
        foreach (Transform tTransform in m_CheckForwardList)
        {
            // Same ray test as CheckOverTake with a caller-chosen distance and no notification; it
            // also overwrites m_RayHit.
            if (Physics.Raycast(tTransform.position, tTransform.forward, out m_RayHit, pDistance, CarConst.CarLayer))
            {
                return true;
            }
        }
        return false;
    }

    public void LimitSpeed()
    {
    }

    public void UnLimitSpeed()
    {
    }

    public void LessStraightCount(int pMaxIndex)
    {
        // Needs a loaded car, since moveSection is null otherwise.
        moveSection.LessStraightCount(pMaxIndex);
    }

    public void AutoMove()
    {
        m_InAutoMove = true;
        m_RoleMove.StopMove();
        m_CarMove = m_CarModel.AddComponent<CarMove>();
        // Top speed is passed for all three speed values.
        m_CarMove.Init(m_MaxSpeed, m_MaxSpeed, m_MaxSpeed);
        // CarMove sits on the car model, so moving its transform moves the car; the old position
        // is saved first so FitToPosition can place the car back onto the path from there.
        Vector3 tPosition = m_CarModel.transform.position;
        m_CarMove.transform.position = moveSection.LinkTm.parent.position;
        m_CarMove.PrepareMove(moveSection.Copy());
        m_CarMove.FitToPosition(tPosition);
    }
}
