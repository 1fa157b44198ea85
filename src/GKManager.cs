/*
 * Singleton that owns every level object built from the Level CSV table and drives the current
 * level's lifecycle. Init builds the id-to-GKObject map and registers event listeners. EnterGK
 * selects the current level, and StartCountDown and EndCountDown start play; during play, events
 * and hit or pickup calls are forwarded to the current GKObject. A run ends with FinishGK (result
 * and rewards), then GKStop or SetRevive, which may call LeaveGK to clear the track and either
 * auto-drive or slow the player. StopCurGK finally drops the current level. The flags m_IsInGK,
 * m_isJustIntoGK and m_passGK carry state between these calls, so their order matters.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GKManager : ManagerBase
{
    /// <summary>
    /// All levels keyed by level id, filled in Init; GetGKObject returns null for an unknown id.
    /// </summary>
    private Dictionary<int, GKObject> m_GKDict;
    /// <summary>
    /// The level in play; null before EnterGK and after StopCurGK.
    /// </summary>
    private GKObject m_CurGKObject;
    private bool m_GKIsPause;
    /// <summary>
    /// Id from the latest EnterGK. It outlives m_CurGKObject, and StopCurGK relies on it after
    /// nulling the object.
    /// </summary>
    private int m_CurGKId;
    /// <summary>
    /// Set by FinishGK when the reward level is not notPass. LeaveGK reads it, and StopCurGK clears
    /// it after notifying listeners.
    /// </summary>
    private bool m_passGK;
    /// <summary>
    /// True from EnterGK until FinishGK; isTheGkInGaming depends on it.
    /// </summary>
    public bool m_isJustIntoGK;
    /// <summary>
    /// Level types after whose passing LeaveGK lets the player drive on automatically. Endless and
    /// the DestoryMS, LessHP, BeHitNum, SPTime, DestoryBoss, story and CgShow types are not listed.
    /// </summary>
    private List<GKType> m_AutoMoveTypes;
    /// <summary>
    /// These two flags are loaded in EnterGK only for level ids 4019 to 4026; for other levels they
    /// keep their previous values.
    /// </summary>
    private bool m_LastStatusNoPassGK;
    private bool m_IsFailedLastTime;
    public bool m_IsInGK;
    /// <summary>
    /// Whether the last finished level failed, mirrored in the PlayerPrefs key "m_NoPassGK" (1 =
    /// failed).
    /// </summary>
    private bool m_NoPassGK = true;

    /// <summary>
    /// Static members work through this single instance.
    /// </summary>
    public static readonly GKManager Instance = new GKManager();
    public static bool InRevive = false;
    public static bool InWar = false;

    public bool GetFinalStatus()
    {
        return m_LastStatusNoPassGK;
    }

    public bool GetIsFailedLastTime()
    {
        return m_IsFailedLastTime;
    }




    public override void Init()
    {
        base.Init();
        m_GKDict = new Dictionary<int, GKObject>();

        Dictionary<int, Level> levelDict = CsvTable<Level>.GetTable();
        foreach (KeyValuePair<int, Level> level in levelDict)
        {
            // A null row is logged and skipped, so one bad entry does not stop the remaining
            // levels from loading.
            Level levelData = CsvTable<Level>.GetRow(level.Key);
            if (levelData == null)
            {
                Debug.LogError("can not find level of GKID " + level.Key);
                continue;
            }
            GKObject gkObj = new GKObject(level.Key, levelData);
            m_GKDict.Add(level.Key, gkObj);
        }


        m_AutoMoveTypes = new List<GKType>()
        {
            GKType.gather, GKType.chase, GKType.overtake,GKType.time,GKType.drifting, GKType.elude, GKType.destroy, GKType.combo, GKType.strike, GKType.Qualifying, GKType.Race, GKType.WeedOut
        };

        // Timer expiry stops the level with revive allowed, and race start starts the level.
        // Overtake and per-second progress events are forwarded to the current level.
        EventManager.RegisterEvent(EventKey.TimeOver, TimeOverCallBack);
        EventManager.RegisterEvent(EventKey.BeginRace, Start);
        EventManager.RegisterEvent(EventKey.OverTake, AfterOverTake);
        EventManager.RegisterEvent(EventKey.GKProgress, DoEachSeconds);
    }


    /// <summary>
    /// 当前关卡
    /// </summary>
    public static GKObject CurGKObject()
    {
        return Instance.m_CurGKObject;
    }

    public static int CurGKId()
    {
        // Returns 0 when no level is current.
        if (Instance.m_CurGKObject == null)
        {
            return 0;
        }
        return Instance.m_CurGKObject.gkId;
    }

    /// <summary>
    /// 获取关卡
    /// </summary>
    public static GKObject GetGKObject(int pGKId)
    {
        GKObject gkObj = null;
        Instance.m_GKDict.TryGetValue(pGKId, out gkObj);
        return gkObj;
    }

    /// <summary>
    /// 进入关卡
    /// </summary>
    public static void EnterGK(int pGKId)
    {
        Instance.m_isJustIntoGK = true;
        Instance.m_IsInGK = true;
        Instance.m_GKIsPause = false;
        Instance.m_CurGKId = pGKId;

        // Ids 4019 to 4026 map to local indices 1 to 8; for example, 4021 reads key "Chapter1_3".
        // PlayerPrefs returns 0 for a missing key, so both flags then become false.
        if (pGKId > 4018 && pGKId < 4027)
        {
            int levelIdLocal = pGKId - 4018;
            Instance.m_LastStatusNoPassGK = PlayerPrefs.GetInt("m_NoPassGK") == 1;
            string key = "Chapter1_" + levelIdLocal;
            int isPass = PlayerPrefs.GetInt(key);
            Instance.m_IsFailedLastTime = isPass == 1;
        }


        // pGKId must exist in m_GKDict, because the lookup result is entered without a null check.
        Instance.m_CurGKObject = GetGKObject(pGKId);
        Instance.m_CurGKObject.EnterGK();
    }





    public static bool isTheGkInGaming(int idGk)
    {
        // m_CurGKId alone is not enough, because it survives after the level ends; the flag limits
        // the match to the span between EnterGK and FinishGK.
        if (Instance.m_isJustIntoGK && idGk == Instance.m_CurGKId)
            return true;
        return false;
    }


    public static void FinishGK(GKRewardLevel pRewardLevel, string pGradeMsg, float pCurGrade, bool pIsMaxLevel)
    {
        // Both flags clear before the null check, so even a call with no current level marks the
        // player as out of the level.
        Instance.m_IsInGK = false;

        Instance.m_isJustIntoGK = false;

        if (Instance.m_CurGKObject == null)
        {
            return;
        }
        
        PlayerDrift.SendDrift();


        // The reward level is always recorded. The grade is stored only when pIsMaxLevel is true.
        Instance.m_CurGKObject.SetMaxLevel(pRewardLevel);
        if (pIsMaxLevel)
        {
            Instance.m_CurGKObject.maxGrade = pCurGrade;
        }


        
        int CurrentGKId = CurGKId();
      

        //奖励
        Instance.m_CurGKObject.DoReward(pRewardLevel, pGradeMsg, pIsMaxLevel, CurrentGKId);

        // Any reward level other than notPass counts as passed. The inverse is saved so that the
        // next EnterGK of a chapter-one level can read it.
        Instance.m_passGK = !(pRewardLevel == GKRewardLevel.notPass);
        
        Instance.m_NoPassGK = !Instance.m_passGK;
        PlayerPrefs.SetInt("m_NoPassGK", Instance.m_NoPassGK ? 1 : 0);
        if (!Instance.m_passGK)
        {
            Save.GetGKData().AddGKFailCount();
        }
        else
        {
            // Race and Endless levels do not move the map's next level to play.
            if (Instance.m_CurGKObject.gkType != GKType.Race && Instance.m_CurGKObject.gkType != GKType.Endless)
            {
                Debug.Log("2_Save Level ID");
                int leveid = UIMap.getNextLevelIdByCurId();
                UIMap.SetWillPlayingLevel(leveid);
            }
        }
    }
    public static void SetGKActive(int gkID)
    {
        GKObject gObj = GetGKObject(gkID);
        if (gObj != null) {
            gObj.active = true;
        }
    }
    /// <summary>
    /// 拾取道具
    /// </summary>
    public static void PickupProp(int pPropId)
    {
        if (Instance.m_CurGKObject == null)
        {
            return;
        }

        Instance.m_CurGKObject.PickupProp(pPropId);
    }


    /// <summary>
    /// 完成剧情
    /// </summary>
    public static void FinishStory(int pStoryId, bool pFixFinish = false)
    {
        if (Instance.m_CurGKObject == null)
        {
            return;
        }
        Instance.m_CurGKObject.FinishStory(pStoryId, pFixFinish);
    }

    /// <summary>
    /// 关卡结束
    /// </summary>
    /// <param name="pCanRevive"></param>
    public static void GKStop(bool pCanRevive = true)
    {
        // Stopping is refused while SectionMgr.inSpecial is set, and an error is logged.
        if (SectionMgr.inSpecial)
        {
            Debug.LogError("in special can not stop gk");
            return;
        }
        // A race already left (LeaveGK) is not stopped again.
        if (Instance.m_CurGKObject == null || !Instance.m_IsInGK)
        {
            return;
        }



        // Without revive the level is left at once; otherwise the level object handles the revive
        // attempt.
        if (!pCanRevive)
        {
            LeaveGK();
        }
        else
        {
            Instance.m_CurGKObject.TryRevive();
        }

    }

    /// <summary>
    /// 离开关卡时调用
    /// </summary>
    public static void LeaveGK()
    {
        // Tears down the run. It resets the revive and war flags, stops drift audio, ends the
        // level's conditions, and clears waves, monsters, props and NPCs before choosing how the
        // player leaves the track.
        InRevive = false;
        InWar = false;
        AudioManager.Instance.StopAudio(Config.DriftAudio);
        if (Instance.m_CurGKObject != null)
        {
            Instance.m_CurGKObject.EndOfCondition();
        }
        GKVideo.SetUploadInfo();
        WaveMgr.Instance.WaveStop();
        MonsterMgr.Instance.ClearAllMonster();
        PropBirthMgr.Instance.StopBrith();
        PropBirthMgr.Instance.ClearAll();
        NPCManager.ClearAllNpc();
        // One-time removal of driver 1002. It runs when UIMap's latest computed level is 4014 and
        // story 3009 has finished; the PlayerPrefs flag then stops it from repeating.
        if (UIMap.GetLastestLevelByCal() == 4014 && StoryManager.GetStoryObject(3009) != null && StoryManager.GetStoryObject(3009).StoryHaveFinished())
        {
           int tryPlayerFlag=PlayerPrefs.GetInt("isHaveRemoveTheTryUsingPlayer");
            if(tryPlayerFlag!=1)
            {
                UITechGirl.instance.RemoveDriver(1002);
                PlayerPrefs.SetInt("isHaveRemoveTheTryUsingPlayer",1);
            }         
        }

        
        Fly.isEndFinished = true;
        Instance.m_IsInGK = false;


        // Because of the && check, m_CurGKObject is read only when m_passGK is true. FinishGK sets
        // that flag only with a current level, and StopCurGK clears it when it drops the level.
        if (Instance.m_passGK && Instance.m_AutoMoveTypes.Contains(Instance.m_CurGKObject.gkType))
        {
            Main.CheckCurPassedGk(RaceLevel.Need.chapterSeq, RaceLevel.Need.lvSeq);
            PlayerManager.GetPlayer().AutoMove();
                Debug.Log("LeaveGK-ShowCameraAnimation");
            CameraEffectMgr.Instance.ShowCameraAnimation(2, true);
        }
        else
        {
            // Otherwise the player is slowed and DoStopMove is scheduled through
            // TimeManager.AddTimeBack to halt the player and pause NPCs.
            if (PlayerManager.GetPlayer() != null)
            {
                PlayerManager.GetPlayer().ReduceCurSpeed(0.3f);
            }
            TimeManager.AddTimeBack(DoStopMove, 0, 1f, 1);
        }
    }

    /// <summary>
    /// 退出当前游戏关卡
    /// </summary>
    public static void StopCurGK()
    {
        // The timer is stopped and data saved before the pass notifications below.
        GKTime.Stop();
        GKTime.StopUpdate();


        // The level object is dropped here, before the pass check, which is why the notifications
        // use m_CurGKId.
        Instance.m_CurGKObject = null;
        PlayerDrift.SendDrift();
        Save.SaveData();
        InWar = false;
        WaveMgr.Instance.WaveStop();


        MonsterMgr.Instance.ClearAllMonster();

        // Story and gift bag managers are notified only for passed levels. Resetting m_passGK
        // makes a later LeaveGK without a new FinishGK take the slow-down branch.
        if (Instance.m_passGK)
        {
            Instance.m_passGK = false;
            StoryManager.NoticeStopGK(Instance.m_CurGKId);
            GiftBagPopManager.NoticeStopGK(Instance.m_CurGKId);
        }
        Instance.m_IsInGK = false;
    }

    /// <summary>
    /// 关卡结束时玩家移动
    /// </summary>
    private static void DoStopMove(object[] pArgs)
    {
        // Timer callback scheduled by LeaveGK; pArgs is unused. It clears InRevive again, halts
        // the player if one exists, stops drift audio and pauses NPCs.
        InRevive = false;
        if (PlayerManager.GetPlayer() != null)
        {
            PlayerManager.GetPlayer().StopMove(true);
        }
        AudioManager.Instance.StopAudio(Config.DriftAudio);
        NPCManager.Puase(true);



    }

    /// <summary>
    /// 加载复活ui
    /// </summary>
    public static void SetRevive(bool pIsRevive)
    {
        // The game is unpaused first, then the level is either left or revived through the level
        // object.
        Main.Puase(false, true);
        if (!pIsRevive)
        {
            LeaveGK();
        }
        else
        {
            if (Instance.m_CurGKObject != null)
            {
                Instance.m_CurGKObject.DoRevive();
            }
        }
    }



    /// <summary>
    /// 暂停游戏
    /// </summary>
    public static void GKPause(bool pIsPause)
    {
        
        // The pause flag is passed to the player, NPCs, game UI, monsters and level timer. Buffs
        // and nitrogen use separate pause and continue calls.
        Instance.m_GKIsPause = pIsPause;
        PlayerManager.Puase(pIsPause);
        NPCManager.Puase(pIsPause);
        UIManager.GetUI<UIGame>(true).Pause(pIsPause);
        MonsterMgr.Instance.Pause(pIsPause);
        GKTime.Puase(pIsPause);
        if (pIsPause)
        {
            BuffManager.Instnace.PuaseAll();
            NitrogenMgr.Instance.Pause();
        }
        else
        {
            BuffManager.Instnace.ContinueAll();
            NitrogenMgr.Instance.Continue();
        }
    }

    /// <summary>
    /// 关卡开始操作(在镜头动画结束时调用)
    /// </summary>
    public static void EndCountDown()
    {
        // Does nothing without a current level. Otherwise it enables NPC spawning and reversing,
        // unpauses actors and the player, tells the story manager the level is entered, and sets
        // the level's next countdown.
        if (Instance.m_CurGKObject == null)
        {
            return;
        }
        NPCBirthMgr.SetInNpcBirth(true);
        NpcReverse.SetInUpdate(true);
        NPCManager.ActorNpcPuase(false);
        PlayerManager.GetPlayer().Puase(false);
        NPCManager.Puase(false);


        StoryManager.NoticeEnterGK(Instance.m_CurGKObject.gkId);
        Instance.m_CurGKObject.SetNextDownTime();

        SceneLoad.NoticeAfterStory();
    }
    /// <summary>
    /// 开始倒计时
    /// </summary>
    /// <param name="pAfterLoadScene"></param>
    public static void StartCountDown(bool pAfterLoadScene = true)
    {
        // After a scene load the story manager is told the scene id first. If that leaves a story
        // running, only the game UI is shown, and the war start and camera animation are not run
        // here.
        if (pAfterLoadScene)
        {
            StoryManager.NoticeStoryGK(SceneManager.GetCurSceneObj().sceneId);
        }

        if (StoryManager.InStory)
        {
            UIManager.GetUI<UIGame>(true).Show();
        }
        else
        {
            UIGameControl.instance.Begin();
            // Needs a current level. Shooting levels unpause the player directly; other levels
            // play camera animation 1 instead.
            Instance.m_CurGKObject.TryStartWar();
            if (CurGKObject().inShoot)
            {
                PlayerManager.GetPlayer().Puase(false);
            }
            else
            {
                CameraEffectMgr.Instance.ShowCameraAnimation(1, false);
            }
        }
    }


    public static bool GKInPause()
    {
        return Instance.m_GKIsPause;
    }

    public static void PlayAgain(bool pDoPlay, TimerEndHandle pHandle = null)
    {
        // Declining stops the level with revive allowed, which is GKStop's default. Accepting
        // unpauses the game and starts the player's friend-help flow with pHandle.
        if (!pDoPlay)
        {
            GKStop();
        }
        else
        {
            Main.Puase(false, true);

            PlayerManager.GetPlayer().FriendHelp(pHandle);
        }

    }

    /// <summary>
    /// 手动结束限时关卡(未通关)
    /// </summary>
    public static void EndWeedOutTime()
    {
        // Forwards without a null check, so a level must be in play.
        CurGKObject().EndWeedOutTime();
    }

    #region listen
    //开始关卡胜利倒计时
    private void Start(object[] pArgs)
    {
        // Handler for BeginRace; it does nothing when no level is current.
        if (m_CurGKObject == null)
        {
            return;
        }
        m_CurGKObject.Start();
    }

    //关卡时间结束
    private void TimeOverCallBack(object[] pArgs)
    {
        // Handler for TimeOver; it uses GKStop's default, so an expired timer goes to the revive
        // path.
        GKStop();
    }

    //超车
    private void AfterOverTake(object[] pArgs)
    {
        if (m_CurGKObject == null)
        {
            return;
        }

        // The first event argument must be a boxed int holding the consecutive overtake count.
        int continuousOvertake = (int)pArgs[0];
        m_CurGKObject.OverTake(continuousOvertake);
    }

    private void DoEachSeconds(object[] pArgs)
    {
        // Handler for GKProgress; it forwards each tick to the current level.
        if (m_CurGKObject == null)
        {
            return;
        }
        m_CurGKObject.DoEachSeconds();
    }

    /// <summary>
    /// 重新设置玩家当前完成的量
    /// </summary>
    public void ResetCurCount(float pValue)
    {
        // This and the following instance handlers do nothing when no level is current, and
        // otherwise forward to the GKObject.
        if (m_CurGKObject == null)
        {
            return;
        }
        m_CurGKObject.ResetCurCount(pValue);
    }

    /// <summary>
    /// 碰撞NPC
    /// </summary>
    public void HitNpc()
    {
        if (m_CurGKObject == null)
        {
            return;
        }
        m_CurGKObject.HitNpc();

    }

    /// <summary>
    /// 撞击npc
    /// </summary>
    public void DestoryNpc(CarType pCarType)
    {
        if (m_CurGKObject == null)
        {
            return;
        }

        m_CurGKObject.DestoryNpc(pCarType);
    }

    /// <summary>
    /// 撞击机械降世
    /// </summary>
    public void KitMonster(int pMonsterType)
    {
        if (m_CurGKObject == null)
        {
            return;
        }

        m_CurGKObject.KitMonster(pMonsterType);
    }

    /// <summary>
    /// 被机械怪攻击
    /// </summary>
    public void HitByMonster()
    {
        if (m_CurGKObject == null)
        {
            return;
        }
        m_CurGKObject.HitByMonster();
    }
    #endregion
}
