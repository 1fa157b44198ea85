/*
 * Holds the shared state of a level's goal and the steps used to judge it. Each goal type is a
 * subclass, and the static factory picks one from the level's type, logging and returning null for
 * any type it does not map. Subclass constructors call Init to copy the localized texts and the
 * gold, silver and copper thresholds from the level row. During play, hooks such as pickups, hits,
 * kills and per-second ticks update curCount. RefreshCondition re-evaluates and broadcasts
 * progress. EndOfCondition turns the final verdict from Grogress into task counters, a story
 * failure, and the finish call with the grade text and the record flag.
 */
using System.Collections.Generic;
using UnityEngine;

public class Condition
{

    public Condition()
    {
    }

    /// <summary>
    /// 通关类型（种类）
    /// </summary>
    public GKType gkType { get; set;}

    /// <summary>
    /// 目标描述
    /// </summary>
    public string cPDes { get; set; }

    /// <summary>
    /// 金银铜等级描述
    /// </summary>
    public string gkStarLevel { get; set; }

    /// <summary>
    /// 完成状态单位
    /// </summary>
    public string unit { get; set; }

    /// <summary>
    /// 目标数量
    /// </summary>
    public float targetCount { get; set; }

    /// <summary>
    /// 当前进度
    /// </summary>
    public float curCount { get; set; }

    /// <summary>
    /// 游戏时间
    /// </summary>
    public int gameTime { get; set; }

    /// <summary>
    /// 游戏距离
    /// </summary>
    public float distance { get; set; }

    /// <summary>
    /// 金牌等级
    /// </summary>
    public int gold { get; set; }

    /// <summary>
    /// 银牌等级
    /// </summary>
    public int silver { get; set; }

    /// <summary>
    /// 铜牌等级
    /// </summary>
    public int copper { get; set; }

    public int pass { get; set; }

    public string sanXinDes { get; set; }

    public static Condition CreateCondition(GKType pGKType, Level pLevel)
    {
        GKType gkType = pGKType;
        switch (gkType)
        {
            case GKType.story:
            return new StoryCtion(pGKType, pLevel);
            case GKType.gather:
            return new GatherCtion(pGKType, pLevel);
            case GKType.chase:
            return new ChaseCtion(pGKType, pLevel);
            case GKType.overtake:
            return new OvertakeCtion(pGKType, pLevel);
            case GKType.time:
            return new TimeCtion(pGKType, pLevel);
            case GKType.drifting:
            return new DriftCtion(pGKType, pLevel);
            case GKType.elude:
            return new EludeCtion(pGKType, pLevel);
            case GKType.destroy:
            return new DestroyCtion(pGKType, pLevel);
            case GKType.combo:
            return new ComboCtion(pGKType, pLevel);
            case GKType.strike:
            return new StrikeCtion(pGKType, pLevel);
            case GKType.Qualifying:
            return new QualifyingCtion(pGKType, pLevel);
            case GKType.DestoryMS:
            return new DestoryMSCtion(pGKType, pLevel);
            case GKType.LessHP:
            return new LessHPCtion(pGKType, pLevel);
            case GKType.BeHitNum:
            return new BeHitNumCtion(pGKType, pLevel);
            case GKType.SPTime:
            return new SPTimeCtion(pGKType, pLevel);
            case GKType.Endless:
            return new EndlessCtion(pGKType, pLevel);
            case GKType.Race:
            return new RaceCtion(pGKType, pLevel);
            case GKType.WeedOut:
            return new WeedOutCtion(pGKType, pLevel);
            case GKType.DestoryBoss:
            return new DestoryBossCtion(pGKType, pLevel);
            case GKType.CgShow:
            return new CgShowCtion(pGKType, pLevel);
        }
        Debug.LogError("未定义关卡类型:" + pGKType.ToString());
        return null;
    }

    /// <summary>
    /// A null level returns at once and leaves every field at its default. pass and gameTime are
    /// copied as they are, while the three texts go through the language lookup.
    /// </summary>
    public void Init(Level pLevel)
    {
        if(pLevel == null)
        {
            return;
        }
        cPDes = ToolDispose.GetLangMsg(pLevel.GKDes);

        gkStarLevel = ToolDispose.GetLangMsg(pLevel.GKStarLevel);
        unit = ToolDispose.GetLangMsg(pLevel.Unit);
        gold = pLevel.Gold;
        silver = pLevel.Silver;
        copper = pLevel.Copper;
        pass = pLevel.Pass;
        gameTime = pLevel.GameTime;
    }

    public virtual string GetGKDescribe()
    {
        return cPDes.Replace("{x}", pass.ToString());
    }

    /// <summary>
    /// All three medal texts share one template, and each puts its own threshold in place of {x}.
    /// </summary>
    public string goldDescribe
    {
        get
        {
            return gkStarLevel.Replace("{x}", gold.ToString());
        }
    }

    public string silverDescribe
    {
        get
        {
            return gkStarLevel.Replace("{x}", silver.ToString());
        }
    }

    public string copperDescribe
    {
        get
        {
            return gkStarLevel.Replace("{x}", copper.ToString());
        }
    }

    public string GetSanXinDes()
    {
        return sanXinDes.Replace("{x}", gold.ToString());
    }

    /// <summary>
    /// Each value is the threshold followed directly by the localized unit, e.g. gold 3 and unit
    /// "km" give "3km".
    /// </summary>
    public Dictionary<GKRewardLevel, string> GetRewardLevel()
    {
        Dictionary<GKRewardLevel, string> pRewardList = new Dictionary<GKRewardLevel, string>();
        pRewardList.Add(GKRewardLevel.gold, gold.ToString() + unit);
        pRewardList.Add(GKRewardLevel.silver, silver.ToString() + unit);
        pRewardList.Add(GKRewardLevel.copper, copper.ToString() + unit);
        return pRewardList;
    }



    /// <summary>
    /// 道具拾取反馈
    /// </summary>
    public virtual void PickupProp(int pPropId)
    {

    }

    public virtual void OverTakeCar(int pCount)
    {

    }

    /// <summary>
    /// The base verdict is always notPass; subclasses compute the real level from curCount and the
    /// thresholds.
    /// </summary>
    public virtual GKRewardLevel Grogress()
    {
        return GKRewardLevel.notPass;
    }

    public virtual void Start()
    {
        
    }

    /// <summary>
    /// Grogress runs first so that subclasses which refresh curCount inside it publish the fresh
    /// value.
    /// </summary>
    public virtual void RefreshCondition()
    {
        Grogress();
        EventManager.TriggerEvent(EventKey.GKProgress, false, curCount);
    }

    public virtual void ResetCurCount(float pValue)
    {

    }

    public virtual void EndOfCondition()
    {
        GKRewardLevel pGkLv = Grogress();
        if(pGkLv != GKRewardLevel.notPass)
        {
            // Story and CgShow levels still finish here but do not add to the match count.
            if (gkType != GKType.story && gkType != GKType.CgShow)
            {
                TaskDispose.UpgradeMatchCount(1);
            }
        }
        else
        {
            StoryManager.FailGK();
        }
        // Runs on both pass and fail, after the counters, with the grade text and this run's
        // record check.
        GKManager.FinishGK(pGkLv, GetCurGrade(pGkLv), curCount, IsMaxLevel());
    }

    /// <summary>
    /// Returns false when there is no current level object and true when its maxGrade is zero or
    /// less. Otherwise maxType 0 needs curCount strictly below maxGrade and any other maxType
    /// strictly above, e.g. maxGrade 30 and curCount 25 give true for maxType 0.
    /// </summary>
    public virtual bool IsMaxLevel()
    {
        if (GKManager.CurGKObject() == null)
            return false;

        if(GKManager.CurGKObject().maxGrade <= 0)
        {
            return true;
        }
        if(maxType == 0)
        {
            return curCount < GKManager.CurGKObject().maxGrade;
        }else
        {
            return curCount > GKManager.CurGKObject().maxGrade;
        }
    }

    public virtual string GetCurGrade(GKRewardLevel pGKRewardLevel)
    {
        if(pGKRewardLevel != GKRewardLevel.notPass)
        {
            //完成时{x}{y}：{x}为数值，{y}为单位
            return curCount.ToString() + unit;
        }
        // The failure message is looked up by the numeric goal type; a missing row gives an empty
        // string.
        int type = (int)gkType;
        GKMsg row = CsvTable<GKMsg>.GetRow(type);
        string des = row == null ? string.Empty : row.FalseMsg;
        // {x} becomes the amount still missing, e.g. targetCount 10 and curCount 7 give 3.
        des = des.Replace("{x}", (this.targetCount - this.curCount).ToString());
        return des;
    }

    /// <summary>
    /// Per-second tick; TimeCtion uses it to count elapsed seconds.
    /// </summary>
    public virtual void DoEachSeconds()
    {

    }

    public virtual void HitNpc()
    {

    }

    public virtual void DestoryNpc(CarType pCarType)
    {
        
    }

    /// <summary>
    /// Sets the direction of the comparison in IsMaxLevel: 0 treats a smaller curCount as the new
    /// best, and any other value a larger one.
    /// </summary>
    public int maxType;

    /// <summary>
    /// Goes negative once curCount passes targetCount.
    /// </summary>
    public float GetNeedValue()
    {
        return targetCount - curCount;
    }

    public virtual void AfterRevive() {
        
    }

    public virtual void FinishStory(int pStoryId, bool pFixFinish)
    {
        
    }

    public virtual void KitMonster(int pMonsterType)
    {
        
    }

    public virtual void HitByMonster() {
        
    }

    public virtual void SetNextDownTime() { }
    public virtual void EndWeedOutTime() { }
}
