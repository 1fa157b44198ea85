/*
 * Wraps one level's configuration row and its per-level save record. The constructor loads the
 * save record and calls Reset, which turns the row into typed settings. EnterGK calls Reset again,
 * so each entry starts from freshly built objects, and then sets up NPC, wave, prop and checkpoint
 * spawning and starts road tracking. During play, gameplay events such as PickupProp, HitNpc,
 * DestoryNpc or KitMonster are passed on to condition. TryRevive, DoRevive and EndOfCondition
 * handle revive prompts, the follow-on story and stopping road tracking. Unlock state, best grade,
 * best reward level and already granted reward props are stored in the save record, not in fields.
 */
using System.Collections.Generic;

public class GKObject
{
    #region 属性
    /// <summary>
    /// ID
    /// </summary>
    public int gkId { get { return m_GKId; } }

    /// <summary>
    /// 关卡解锁状态
    /// </summary>
    public bool active
    {
        get { return m_GKSaveData.GetActive(); }
        set
        {
            // The analytics event is sent only when the level goes from inactive to active. The
            // stored state is checked before it is written, so setting true on an already active
            // level, or setting false, sends nothing.
            if (!m_GKSaveData.GetActive())
            {
                if (value)
                {
                    AndroidSDK.SendEvent("gk_" + gkId);
                }
            }
            m_GKSaveData.SetActive(value);
        }
    }

    /// <summary>
    /// 最大得分
    /// </summary>
    public float maxGrade
    {
        get { return m_GKSaveData.GetMaxGrade(); }
        set { m_GKSaveData.SetMaxGrade(value); }
    }

    /// <summary>
    /// 我的战况
    /// </summary>
    public string MyHistory
    {
        get
        {
            // Story and CG-show levels show a fixed placeholder. Every other type shows the stored
            // best grade followed by condition.unit.
            if (gkType == GKType.story || gkType == GKType.CgShow)
            {
                return "----";
            }
            return m_GKSaveData.GetMaxGrade().ToString() + condition.unit;
        }
    }

    /// <summary>
    /// 最大评价等级
    /// </summary>
    public GKRewardLevel MaxRLevel { get { return m_GKSaveData.GetGKRLevel(); } set { m_GKSaveData.SetGKRLevel(value); } }

    #endregion

    #region 静态数据

    /// <summary>
    /// GK类型
    /// </summary>
    public GKType gkType { get; private set; }

    /// <summary>
    /// 解锁
    /// </summary>
    public bool unlock { get; private set; }

    /// <summary>
    /// 最大时间
    /// </summary>
    public int sceneEnd { get; private set; }

    /// <summary>
    /// 检查点
    /// </summary>
    public GKCheckPoint checkPoint { get; private set; }

    /// <summary>
    /// 玩家
    /// </summary>
    public float playerPoint { get; private set; }

    /// <summary>
    /// 动态演员
    /// </summary>
    public List<ActorNpc> actorNpcList { get; private set; }

    /// <summary>
    /// 观察镜头
    /// </summary>
    public ActorViewType actorView { get; private set; }

    /// <summary>
    /// 表达欲
    /// </summary>
    public int suggest { get; private set; }

    /// <summary>
    /// 条件
    /// </summary>
    public Condition condition { get; private set; }

    /// <summary>
    /// 评价
    /// </summary>
    public Reward reward { get; private set; }

    /// <summary>
    /// 复活
    /// </summary>
    public Revive revive { get; private set; }

    /// <summary>
    /// Npc的出生点
    /// </summary>
    public NpcBirth npcBirth { get; private set; }

    /// <summary>
    /// 逆行Npc
    /// </summary>
    public NpcReverseData npcReverseData { get; private set; }

    /// <summary>
    /// 道具堆
    /// </summary>
    public PropPile propPile { get; private set; }

    /// <summary>
    /// 道具的出生库
    /// </summary>
    public PropNormal propNormal { get; private set; }

    /// <summary>
    /// 固定道具
    /// </summary>
    public PropFix propFix { get; private set; }

    /// <summary>
    /// 故事ID列表
    /// </summary>
    public int[] storyIds { get; private set; }

    /// <summary>
    /// CGData
    /// </summary>
    public CGData cgData { get; private set; }

    /// <summary>
    /// 进入下一关
    /// </summary>
    public int enterNextGK { get; private set; }

    /// <summary>
    /// WaveWar
    /// </summary>
    public int warData { get; private set; }
    #endregion

    #region 属性

    /// <summary>
    /// 上帝视角怪物出生的距离
    /// </summary>
    public float birthLen = 1.5f;

    /// <summary>
    /// 强制进入战斗
    /// </summary>
    public bool forceInWar = false;

    /// <summary>
    /// 记录踹一脚怪物的状态
    /// </summary>
    public bool inShoot = false;

    #endregion

    /// <summary>
    /// 进度点集合
    /// </summary>
    public List<float> checkPoints;

    /// <summary>
    /// Save record for this level, fetched by id. Unlock state, best grade, best reward level, the
    /// follow-on story flag and the granted reward props are all read and written through it.
    /// </summary>
    private GKSaveData m_GKSaveData;
    private int m_GKId;
    /// <summary>
    /// Configuration row for this level; Reset rebuilds every static setting from it.
    /// </summary>
    private Level m_Level;
    private float m_GasStation;

    #region 构造函数

    /// <summary>
    /// 构造函数
    /// </summary>
    public GKObject(int pGKId, Level pLevel)
    {
        m_GKId = pGKId;
        m_Level = pLevel;
        // The save record has to be loaded before Reset, because Reset writes the unlock state
        // into it and reads the granted reward props from it.
        m_GKSaveData = Save.GetGKData().GetSaveData(m_GKId);
        Reset();
    }

    #endregion

    //获取关卡描述
    public string GetGKDescribe()
    {
        return condition.GetGKDescribe();
    }

    //获取神信对话
    public string GetSanXinDes()
    {
        return condition.GetSanXinDes();
    }

    //获取奖励等级
    public Dictionary<GKRewardLevel, string> GetRewardLevel()
    {
        return condition.GetRewardLevel();
    }

    /// <summary>
    /// 获取目标数量
    /// </summary>
    public float targetCount { get { return condition.targetCount; } }

    /// <summary>
    /// 获取目标距离
    /// </summary>
    public float targetDistance { get { return condition.distance; } }

    /// <summary>
    /// 获取游戏时间
    /// </summary>
    public int GameTime { get { return condition.gameTime; } }

    /// <summary>
    /// 获取道具
    /// </summary>
    public Dictionary<GKRewardLevel, List<int>> GetRewardData()
    {
        return reward.GetRewardDataAll();
    }

    public List<int> GetRewardData(GKRewardLevel pGKRewardLevel)
    {
        return reward.GetRewardData(pGKRewardLevel);
    }

    public int CurGoldeRCount
    {
        get
        {
            return m_GKSaveData.GetCurGoldeRCount();
        }
    }


    #region 进入关卡
    void Reset()
    {
        // Runs on construction and again at the start of EnterGK. Because of this, condition,
        // reward, the checkpoint and the NPC, prop and CG data are rebuilt from the row on every
        // entry.
        gkType = (GKType)m_Level.GKType;
        // These five types count as combat levels. TryStartWar and InWar keep their own copies of
        // this list and do not read inShoot.
        List<GKType> inShootList = new List<GKType>()
        {
            GKType.DestoryMS,
            GKType.LessHP,
            GKType.BeHitNum,
            GKType.SPTime,
            GKType.DestoryBoss
        };

        inShoot = inShootList.Contains(gkType);

        // An Unlock value of -1 marks a level that is open from the start, and it is written as
        // active. Other levels keep whatever unlock state was saved.
        unlock = m_Level.Unlock == -1;

        if (unlock)
        {
            // This writes to the save directly instead of through the active property, so no
            // unlock analytics event is sent for levels that are open from the start.
            m_GKSaveData.SetActive(unlock);
        }

        sceneEnd = m_Level.SceneEnd;

        storyIds = m_Level.StoryId;

        checkPoint = new GKCheckPoint(m_Level.CheckPoint);

        actorView = (ActorViewType)m_Level.ActorView;

        suggest = m_Level.Suggest;

        condition = Condition.CreateCondition(gkType, m_Level);

        reward = new Reward(m_Level);

        // Hands the reward the list of props already granted at gold level. DoReward repeats this
        // after every gold payout.
        reward.SetRemoveGoldLevel(m_GKSaveData.GetHasRewardProp());

        ReviveGroup reviverow = CsvTable<ReviveGroup>.GetRow(m_Level.Revive);

        // When the row names no ReviveGroup that exists, no Revive is built here, and TryRevive
        // then leaves the level without offering a revive.
        if (reviverow != null)
        {
            revive = new Revive(reviverow);
        }

        npcBirth = new NpcBirth(m_Level.NormalNpc);

        npcReverseData = new NpcReverseData(m_Level.ReverseNpc);

        propPile = new PropPile(m_Level.PropPile);

        propNormal = new PropNormal(m_Level.PropNormal);

        propFix = new PropFix(m_Level.PropFix);

        cgData = new CGData(m_Level.StoryCg);

        enterNextGK = m_Level.EnterNextGK;

        warData = m_Level.WaveNpc;

        // Adjusts condition counters for the level type before the run starts.
        ResetTargetCount();

        forceInWar = false;

        //动态Npc
        actorNpcList = new List<ActorNpc>();
        // Empty entries in the row's actor list are skipped, so actorNpcList.Count counts only
        // filled entries.
        for (int i = 0; i < m_Level.ActorNpc.Length; i++)
        {
            string npcInfo = m_Level.ActorNpc[i];
            if (string.IsNullOrEmpty(npcInfo)) continue;
            actorNpcList.Add(new ActorNpc(npcInfo));
        }

        // Endless levels add the gas-station props from EndlessMgr on top of the row's fixed
        // props.
        if (gkType == GKType.Endless)
        {
            propFix.AddPropFixList(EndlessMgr.GetGasStationList());
        }
    }

    //重置目标数据
    void ResetTargetCount()
    {
        // For chase, qualifying and weed-out levels, the target is the actor NPC count plus one,
        // and the current count starts at that target. For example, three actors give targetCount
        // 4 and curCount 4. If actorNpcList is still null, the target the condition already holds
        // is kept.
        if (gkType == GKType.chase || gkType == GKType.Qualifying || gkType == GKType.WeedOut)
        {
            if (actorNpcList != null)
            {
                condition.targetCount = actorNpcList.Count + 1;
            }
            condition.curCount = condition.targetCount;
            condition.RefreshCondition();
        }
        else if (gkType == GKType.time)
        {
            // Time levels count up from 0, with sceneEnd as the target.
            condition.curCount = 0;
            condition.targetCount = sceneEnd;
        }

        else if (gkType == GKType.drifting)
        {
            condition.curCount = 0;
        }

        else if (gkType == GKType.LessHP)
        {
            // LessHP levels start at 100 and also use 100 as the target.
            condition.curCount = 100;
            condition.targetCount = 100;
        }
    }


    //设置竞速Actor
    void SetRaceActor()
    {
        // Only Race levels pick lanes. Every other type that reaches this method passes player
        // position 0 and leaves birthLen unchanged.
        bool outRunner = gkType == GKType.Race;
        float player = 0;
        if (outRunner)
        {
            List<int> list = new List<int>();
            list.Add(1);
            list.Add(2);

            // Random.Range with int arguments excludes the upper bound, so this picks list index 0
            // or 1, which is lane 1 or lane 2. Removing that lane leaves the other one for the
            // player, so the two lanes always differ.
            int randomLane = list[UnityEngine.Random.Range(0, list.Count)];
            birthLen = SceneDispose.LanePointList[randomLane];
            list.Remove(randomLane);

            randomLane = list[UnityEngine.Random.Range(0, list.Count)];
            player = SceneDispose.LanePointList[randomLane];

        }
        NPCBirthMgr.SetActorNpc(outRunner, player, 0);
    }


    //设置追逐Actor
    void SetChaseActor()
    {
        // Chase and weed-out levels always use lane point 2 for birthLen and hand the parsed actor
        // list to the spawner.
        birthLen = SceneDispose.LanePointList[2];
        NPCBirthMgr.SetActorNpc(actorNpcList);
    }

    /// <summary>
    /// 是否能够记录最高分
    /// </summary>
    /// <returns></returns>
    public bool CanRecNow()
    {
        // A best score is recorded only when the player data allows recording and the level is
        // neither Endless nor Race.
        return Save.GetPlayerData().isRecordEnable && gkType != GKType.Endless && gkType != GKType.Race;
    }

    /// <summary>
    /// 进入关卡
    /// </summary>
    public void EnterGK()
    {
        // Reset has to run first so the spawn setup below sees this entry's freshly built data.
        Reset();
        GKInfo.Clear();
        // Endless and Race levels skip the row-driven normal NPC, wave and reverse-NPC setup.
        // Endless refreshes EndlessMgr instead.
        if (gkType == GKType.Endless)
        {
            EndlessMgr.Reflesh();
            DCEvent.onEvent("无尽参与次数");
        }
        else if (gkType == GKType.Race)
        {
            DCEvent.onEvent("竞技参与次数");
        }
        else
        {
            NPCBirthMgr.SetNpcBirthData(npcBirth, true);
            WaveMgr.Instance.SetWave(warData);
            NpcReverse.SetNpcReverseData(npcReverseData);
        }

        //设置玩家出生点
        if (gkType == GKType.chase || gkType == GKType.WeedOut)
        {
            SetChaseActor();
        }
        else
        {
            SetRaceActor();
        }
        //Npc出生规则设置完成
        //道具出生规则开始
        EventManager.TriggerEvent(EventKey.PropNormal, false, propNormal);
        EventManager.TriggerEvent(EventKey.PropPile, false, propPile);
        EventManager.TriggerEvent(EventKey.PropFix, false, propFix);
        // A custom prop spawn is scheduled only when sceneEnd is positive. EndOfCondition uses the
        // same test before stopping road tracking.
        if (sceneEnd > 0)
        {
            PropBirthMgr.Instance.SetCustomBirth(1005, sceneEnd);
        }
        // The list is created on first use and cleared on each entry so that distances do not pile
        // up across runs. Each checkpoint is scheduled as a spawn, and its PropDis is recorded.
        if (checkPoints == null) checkPoints = new List<float>();
        checkPoints.Clear();
        foreach (PropFixData data in checkPoint.checkPointList)
        {
            PropBirthMgr.Instance.SetCustomBirth(data);
            checkPoints.Add(data.PropDis);
        }

        GKTime.StartRunRoad();
        //加速线
        SpeedLineMgr.Instance.Init();
    }

    #endregion

    #region 游戏中

    /// <summary>
    /// 吃道具
    /// </summary>
    public void PickupProp(int pPropId)
    {
        condition.PickupProp(pPropId);
    }

    /// <summary>
    /// 进入一下关
    /// </summary>
    void TryEnterNextGK()
    {
        // A value of 0 turns the follow-on story off. A value of 1 plays it only while the saved
        // flag is unset. Any other value plays it on every call. The flag is saved before the
        // story starts.
        if (enterNextGK == 0) return;
        if (enterNextGK == 1 && m_GKSaveData.GetHen()) return;

        m_GKSaveData.SetHen(true);
        ResultControl.instance.GameAfterStory();
    }

    /// <summary>
    /// 条件终止
    /// </summary>
    public void EndOfCondition()
    {
        // The follow-on story check runs before the condition is finalised.
        TryEnterNextGK();
        condition.EndOfCondition();
        if (sceneEnd > 0)
        {
            GKTime.StopRunRoad();
        }
    }

    /// <summary>
    /// 条件开始
    /// </summary>
    public void Start()
    {
        condition.Start();
    }

    /// <summary>
    /// 追车
    /// </summary>
    public void OverTake(int pCount)
    {
        condition.OverTakeCar(pCount);
    }

    /// <summary>
    /// 每秒执行
    /// </summary>
    public void DoEachSeconds()
    {
        condition.DoEachSeconds();
    }

    /// <summary>
    /// 剩余进度
    /// </summary>
    public void ResetCurCount(float pValue)
    {
        condition.ResetCurCount(pValue);
    }

    /// <summary>
    /// 撞击
    /// </summary>
    public void HitNpc()
    {
        condition.HitNpc();
    }

    /// <summary>
    /// 毁灭车辆
    /// </summary>
    public void DestoryNpc(CarType pCarType)
    {
        condition.DestoryNpc(pCarType);
    }

    /// <summary>
    /// 尝试复活
    /// </summary>
    public void TryRevive()
    {
        // No revive is offered when the level has no revive data or the condition already reports
        // a result other than notPass. In that case the level is left at once.
        if (revive == null || condition.Grogress() != GKRewardLevel.notPass)
        {
            GKManager.LeaveGK();
            return;
        }

        string reviveDes = revive.GetDes(condition.GetNeedValue());
        // The game is paused before the revive prompt is shown.
        Main.Puase(true, true);

        string curGrade = condition.GetCurGrade(GKRewardLevel.notPass);
        int reviveCount = Save.GetPackData().ReviveCount;
        // With no stocked revive items, the prompt uses this level's pt and price. With one or
        // more, fixed values 5 and 1 are shown instead.
        if (reviveCount < 1)
        {
            ResultControl.instance.ShowRevive(curGrade, revive.pt, revive.price, reviveDes);
        }
        else
        {
            ResultControl.instance.ShowRevive(curGrade, 5, 1, reviveDes);
        }
    }

    /// <summary>
    /// 执行复活
    /// </summary>
    public void DoRevive()
    {
        if (revive != null)
        {
            // AfterRevive on the condition below runs whether or not revive data exists.
            revive.DoRevive();
        }
        condition.AfterRevive();
    }

    public void FinishStory(int pStoryId, bool pFixFinish = false)
    {
        condition.FinishStory(pStoryId, pFixFinish);
    }

    /// <summary>
    /// 激活故事
    /// </summary>
    public void ActiveStory()
    {
        // Activates every story id listed for the level. For types other than story and CG show,
        // it also records the current car as used in this level.
        for (int i = 0; i < storyIds.Length; i++)
        {
            StoryManager.ActiveStory(storyIds[i]);
        }

        if (gkType != GKType.story && gkType != GKType.CgShow)
        {
            StoryManager.UseCarInGK(PlayerInfo.carModelId, gkId);
        }
    }

    /// <summary>
    /// 设置最高等级
    /// </summary>
    public void SetMaxLevel(GKRewardLevel pGKRewardLevel)
    {
        // Compares the enum's integer values, so the stored level can only rise. For example, a
        // stored 2 and a new 1 keeps 2.
        int recordLevel = (int)MaxRLevel;
        int curLevel = (int)pGKRewardLevel;
        if (curLevel > recordLevel)
        {
            MaxRLevel = pGKRewardLevel;
        }
    }

    /// <summary>
    /// 尝试开始战斗
    /// </summary>
    public void TryStartWar()
    {
        List<GKType> inShootList = new List<GKType>()
        {
            GKType.DestoryMS,
            GKType.LessHP,
            GKType.BeHitNum,
            GKType.SPTime,
            GKType.DestoryBoss
        };

        // Only combat-list types open the monster wall, put the player into war and start the
        // waves that EnterGK set through SetWave.
        if (inShootList.Contains(gkType))
        {
            PlayerManager.GetPlayer().OpenMonsterDestoryWall();
            PlayerManager.GetPlayer().EnterWar();
            WaveMgr.Instance.StartWave();
        }
    }

    /// <summary>
    /// 进入战斗
    /// </summary>
    public bool InWar()
    {
        // forceWar is always true, so the result is true for combat-list types or whenever
        // forceInWar is set.
        bool forceWar = true;
        List<GKType> inShootList = new List<GKType>() { 
            GKType.DestoryMS,
            GKType.LessHP,
            GKType.BeHitNum,
            GKType.SPTime,
            GKType.DestoryBoss
        };

        return (inShootList.Contains(gkType) || forceInWar == forceWar);
    }

    /// <summary>
    /// 击杀怪物
    /// </summary>
    public void KitMonster(int pMonsterType)
    {
        condition.KitMonster(pMonsterType);
    }

    /// <summary>
    /// 被怪物击中
    /// </summary>
    public void HitByMonster()
    {
        condition.HitByMonster();
    }

    #endregion

    #region 奖励相关

    /// <summary>
    /// 奖励
    /// </summary>
    /// <param name="pRewardLevel">奖励等级</param>
    /// <param name="pGradeMsg">得分信息</param>
    public void DoReward(GKRewardLevel pRewardLevel, string pGradeMsg, bool pIsMaxLevel, int pGKId)
    {
        Dictionary<int, int> rewardDic = reward.DoReward(pRewardLevel, pGradeMsg, pIsMaxLevel, pGKId);

        // Only gold-level payouts add their prop ids to the saved granted list, and duplicates are
        // skipped. The updated list is then handed back to reward, as in Reset.
        if (pRewardLevel == GKRewardLevel.gold)
        {
            foreach (int item in rewardDic.Keys)
            {
                if (!m_GKSaveData.GetHasRewardProp().Contains(item))
                {
                    m_GKSaveData.GetHasRewardProp().Add(item);
                }
            }
        }

        reward.SetRemoveGoldLevel(m_GKSaveData.GetHasRewardProp());
    }
    #endregion

    public float GasStationDis
    {
        get
        {
            return m_GasStation;
        }
    }

    public void SetNextDownTime()
    {
        condition.SetNextDownTime();
    }

    public void EndWeedOutTime()
    {
        condition.EndWeedOutTime();
    }
}
