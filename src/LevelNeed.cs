/*
 * Collects what a level screen needs about one level. Load reads the Level row and GKObject for an
 * id and copies name, sequence numbers, goal and the copper, silver and gold descriptions. It
 * rebuilds the drop list from the reward data, fills the suggestion, cup and record fields, and
 * flags battle types. It also records the id as the playing level in the map save and on UIMap.
 * IsBattle can be used on its own.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelNeed
{
    private const int CupCount = 3;
    private const string TitleFormat = "第{0}关 {1}";

    public string name;
    public string baseGoal;
    public string raceType;
    public string[] cups;
    public int chapterSeq;
    public int lvSeq;
    public int suggest;
    public int current;
    public int gotCup;
    public string bestRecord;
    public bool isBattle;
    public List<DropItem> dropItems;

    public GKObject gk { get; private set; }
    public int id { get; private set; }
    public GKRewardLevel ownCup { get; private set; }

    /// <summary>
    /// isRace is true for every type except story and CgShow.
    /// </summary>
    public bool isRace { get { return gk.gkType != GKType.story && gk.gkType != GKType.CgShow; } }

    public LevelNeed()
    {
        cups = new string[CupCount];
        dropItems = new List<DropItem> ();
    }

    public void Load(int id)
    {
        this.id = id;

        Level level = CsvTable<Level>.GetRow(id);
        GKObject gk = GKManager.GetGKObject(id);
        ownCup = gk.MaxRLevel;

        name = level.Name;
        chapterSeq = level.Chapter;
        lvSeq = level.Seq;

        this.gk = gk;
        // The list is reused between loads, so it is emptied before the new drops are gathered.
        dropItems.Clear();

        raceType = GKDispose.GetGKTypeName(gk.gkType);

        baseGoal = gk.GetGKDescribe();
        cups[0] = gk.condition.copperDescribe;
        cups[1] = gk.condition.silverDescribe;
        cups[2] = gk.condition.goldDescribe;
        
        Dictionary<GKRewardLevel,List<int>> rewardDic = gk.GetRewardData();
        foreach (KeyValuePair<GKRewardLevel,List<int>> kvp in rewardDic)
        {
            var values = kvp.Value;
            for (int i = 0; i < values.Count; i++)
			{
                GetUniqueDropItem((int)kvp.Key, values[i]);
			}
        }

        suggest = gk.suggest;
        gotCup = (int)gk.MaxRLevel;
        bestRecord = gk.MyHistory;

        isBattle = IsBattle(gk.gkType);

        Save.GetMapData().playingLevel = id;
        
        UIMap.SetWillPlayingLevel(id);

	}
	
    /// <summary>
    /// Keeps the first cup key seen for each item id, so an item listed under several reward levels
    /// appears once, with the level from the entry met first.
    /// </summary>
    void GetUniqueDropItem(int key, int id)
    {
        int n = dropItems.Count;
        for (int i = 0; i < n; i++)
        {
            if (dropItems[i].id == id)
            {
                return;
            }
        }
        DropItem item = new DropItem();
        item.id = id;
        item.cup = key;
        dropItems.Add(item);
    }

    public static bool IsBattle (GKType raceType)
    {
        bool result = false;

        switch (raceType)
        {
            case GKType.destroy:
            case GKType.DestoryMS:
            case GKType.LessHP:
            case GKType.BeHitNum:
            case GKType.SPTime:
            case GKType.DestoryBoss:
                result = true;
                break;
            // These listed types fall through to default and count as non-battle.
            case GKType.combo:
            case GKType.Qualifying:
            case GKType.Endless:
            case GKType.WeedOut:
            default:
                result = false;
                break;
        }
        return result;

    }
}
