/*
 * Owns one GiftBagPopObject per gift-pop table row and broadcasts game events to all of them. Init
 * builds the dictionary, then AnalysisPopRuleData applies pop rules read as JSON from PlayerPrefs
 * or from a default resource. Each rule's type picks a group of objects to enable or disable,
 * refills id filters, or sets the interval rule for all objects. The static Notice methods work
 * through the single Instance, so Init must run before any of them, while the dictionary is still
 * null.
 */
using System.Collections.Generic;
using System;
using Assets.Scripts.GiftBagPopObject;
using UnityEngine;

public class GiftBagPopManager : ManagerBase
{
    /// <summary>
    /// Single shared instance that every static method here works through. ReadGiftPopRuleJsonMsg
    /// also writes m_GiftsType into it.
    /// </summary>
    public static GiftBagPopManager Instance = new GiftBagPopManager();



    /// <summary>
    /// Root of the pop-rule JSON. Only giftsType and specialGiftsMap are read from it here.
    /// </summary>
    public class GiftPopRulesData
    {
        public long gameId;
        public int giftsType;
        public long creationTime;
        public string giftsName;
        public Dictionary<string, GiftPopRules> specialGiftsMap;
        public int creater;
        public long id;
    }

    /// <summary>
    /// One rule: type picks the group of pop objects and popRule picks the action. For type 11,
    /// popLocation carries a brace list of level ids such as {3,5}.
    /// </summary>
    [Serializable]
    public class GiftPopRules
    {
        public string popLocation;
        public int popRule;
        public int pid;
        public int id;
        public int type;
    }


    /// <summary>
    /// Pop objects keyed by table row ID. It stays null until Init runs.
    /// </summary>
    private Dictionary<int, Assets.Scripts.GiftBagPopObject.GiftBagPopObject> m_GiftBapObjectDict;
    /// <summary>
    /// Rules read by AnalysisPopRuleData. Only the values are read, in enumeration order.
    /// </summary>
    public Dictionary<string, GiftPopRules> m_GiftPopRulesMap;
    public int m_GiftsType;

    public override void Init()
    {
        base.Init();
        m_GiftBapObjectDict = new Dictionary<int, Assets.Scripts.GiftBagPopObject.GiftBagPopObject>();
        Dictionary<int, GiftPopData> giftPopDatas = CsvTable<GiftPopData>.GetTable();
        var enumerator = giftPopDatas.GetEnumerator();
        while (enumerator.MoveNext())
        {
            // Rows with PopType 6 get no object, so they never receive events. A repeated ID keeps
            // the object built from the later row.
            if (enumerator.Current.Value.PopType == 6)
                continue;
            m_GiftBapObjectDict[enumerator.Current.Value.ID] = new Assets.Scripts.GiftBagPopObject.GiftBagPopObject(enumerator.Current.Value);
        }

        // Runs after the dictionary is filled, because the rules enable, disable and reconfigure
        // those objects.
        AnalysisPopRuleData();
    }

    public Dictionary<int, Assets.Scripts.GiftBagPopObject.GiftBagPopObject> GetGiftBagPopObjectDic()
    {
        return m_GiftBapObjectDict;
    }

    public void AnalysisPopRuleData()
    {
        // Objects start disabled, so if no rules are found none of them will pop. Rules apply in
        // map order, and a later rule that touches the same object overrides an earlier one.
        m_GiftPopRulesMap = ReadGiftPopRuleJsonMsg();
        if (m_GiftPopRulesMap == null)
            return;

        var enumerator = m_GiftPopRulesMap.GetEnumerator();
        while (enumerator.MoveNext())
        {
            int popRule = enumerator.Current.Value.popRule;
            string uiName = enumerator.Current.Value.popLocation;

            if (enumerator.Current.Value.type == 11)   // 闯关后
            {
                var enumerator2 = m_GiftBapObjectDict.GetEnumerator();
                while (enumerator2.MoveNext())
                {
                    var giftBagPopObj = enumerator2.Current.Value;
                    if (giftBagPopObj.m_PopType != GiftBagPopType.GKEnd)
                        continue;

                    // popRule 0 disables every GKEnd object. Rule 1 enables only gift bag 19, and
                    // rule 2 only gift bag 27, refilling its level filter from popLocation; "{0}"
                    // gives [0], which matches all levels. Other GKEnd objects keep their previous
                    // state.
                    if (popRule == 0)
                    {
                        giftBagPopObj.m_IsEnable = false;
                    }
                    else if (popRule == 1)
                    {
                        if (giftBagPopObj.GiftBagID != 19)
                            continue;

                        int[] ids = StringToIntArray(uiName);
                        giftBagPopObj.SetGfitPopObjectIds(ids);
                        giftBagPopObj.m_IsEnable = true;
                    }
                    else if (popRule == 2)
                    {
                        if (giftBagPopObj.GiftBagID != 27)
                            continue;

                        int[] ids = StringToIntArray(uiName);
                        giftBagPopObj.SetGfitPopObjectIds(ids);
                        giftBagPopObj.m_IsEnable = true;
                    }
                }
            }
            else if (enumerator.Current.Value.type == 12)   // 打开主界面
            {
                var enumerator2 = m_GiftBapObjectDict.GetEnumerator();
                while (enumerator2.MoveNext())
                {
                    var giftBagPopObj = enumerator2.Current.Value;
                    if (giftBagPopObj.m_UIName != "UIMain")
                        continue;

                    // Same pattern for UIMain objects, with gift bag 18 for rule 1 and 27 for rule
                    // 2. No id filter is changed here.
                    if (popRule == 0)
                    {
                        giftBagPopObj.m_IsEnable = false;
                    }
                    else if (popRule == 1)
                    {
                        if (giftBagPopObj.GiftBagID != 18)
                            continue;
                        giftBagPopObj.m_IsEnable = true;
                    }
                    else if (popRule == 2)
                    {
                        if (giftBagPopObj.GiftBagID != 27)
                            continue;
                        giftBagPopObj.m_IsEnable = true;
                    }
                }
            }
            else if (enumerator.Current.Value.type == 13)   // 打开科技界面
            {
                var enumerator2 = m_GiftBapObjectDict.GetEnumerator();
                while (enumerator2.MoveNext())
                {
                    var giftBagPopObj = enumerator2.Current.Value;
                    if (giftBagPopObj.m_UIName != "UITechGirl")
                        continue;

                    // Types 13, 14, 16 and 17 pick objects by UI name. A rule of 0 disables and 1
                    // enables every matching object; other values change nothing.
                    if (popRule == 0)
                    {
                        giftBagPopObj.m_IsEnable = false;
                    }
                    else if (popRule == 1)
                    {
                        giftBagPopObj.m_IsEnable = true;
                    }
                }
            }
            else if (enumerator.Current.Value.type == 14) // 打开车辆强化界面
            {
                var enumerator2 = m_GiftBapObjectDict.GetEnumerator();
                while (enumerator2.MoveNext())
                {
                    var giftBagPopObj = enumerator2.Current.Value;
                    if (giftBagPopObj.m_UIName != "UIEnhancePopup")
                        continue;

                    if (popRule == 0)
                    {
                        giftBagPopObj.m_IsEnable = false;
                    }
                    else if (popRule == 1)
                    {
                        giftBagPopObj.m_IsEnable = true;
                    }
                }
            }
            else if (enumerator.Current.Value.type == 15) // 打开车辆购买界面
            {

            }
            else if (enumerator.Current.Value.type == 16) // 打开武器强化界面
            {
                var enumerator2 = m_GiftBapObjectDict.GetEnumerator();
                while (enumerator2.MoveNext())
                {
                    var giftBagPopObj = enumerator2.Current.Value;
                    if (giftBagPopObj.m_UIName != "UIWeapon")
                        continue;

                    if (popRule == 0)
                    {
                        giftBagPopObj.m_IsEnable = false;
                    }
                    else if (popRule == 1)
                    {
                        giftBagPopObj.m_IsEnable = true;
                    }
                }
            }
            else if (enumerator.Current.Value.type == 17)  // 打开车辆商店界面
            {
                var enumerator2 = m_GiftBapObjectDict.GetEnumerator();
                while (enumerator2.MoveNext())
                {
                    var giftBagPopObj = enumerator2.Current.Value;
                    if (giftBagPopObj.m_UIName != "CarShop")
                        continue;

                    if (popRule == 0)
                    {
                        giftBagPopObj.m_IsEnable = false;
                    }
                    else if (popRule == 1)
                    {
                        giftBagPopObj.m_IsEnable = true;
                    }
                }
            }
            else if (enumerator.Current.Value.type == 18)  // 商店礼包弹
            {
                // Changes no objects; it only stores the on or off choice in the pack data.
                if (popRule == 0)
                {
                    Save.GetPackData().SetEnableGiftBagPopPop(false);
                }
                else if (popRule == 1)
                {
                    Save.GetPackData().SetEnableGiftBagPopPop(true);
                }
            }
            else if (enumerator.Current.Value.type == 19)  // 添加礼包功能
            {

            }
            else if (enumerator.Current.Value.type == 20)
            {   //弹出条件，整条总规则
                var enumerator2 = m_GiftBapObjectDict.GetEnumerator();
                while (enumerator2.MoveNext())
                {
                    // Overwrites the interval rule of every object, enabled or not, and also
                    // stores it in the pack data. Counters are not reset, so a counter already
                    // above the new limit pops on its next match.
                    enumerator2.Current.Value.setPopMaxInterval(popRule);
                }
                Save.GetPackData().SetGiftBagPopPopRule(popRule);
            }
        }
    }

    public static int[] ToIntArray(string[] Content)
    {
        int[] iContent = new int[Content.Length];
        for (int i = 0; i < Content.Length; i++)
        {
            // Each piece goes through Convert.ToInt32, which throws FormatException on text that
            // is not a number, such as the empty piece left by "{}".
            iContent[i] = Convert.ToInt32(Content[i].ToString());
        }
        return iContent;
    }

    private int[] StringToIntArray(string popLocation)
    {
        // Example: "{3,5}" loses its braces, splits into "3" and "5", and becomes [3,5].
        popLocation = popLocation.Replace("{", string.Empty);
        popLocation = popLocation.Replace("}", string.Empty);
        string[] stArray = popLocation.Split(',');
        int[] ids = ToIntArray(stArray);
        return ids;
    }

    public static Dictionary<string, GiftPopRules> ReadGiftPopRuleJsonMsg()
    {
        // Rules saved in PlayerPrefs under GiftPopRuleData take priority. The
        // DefaultGiftPopRuleData text resource is used only when that string is empty or missing.
        // Either way, giftsType is copied to Instance.m_GiftsType and specialGiftsMap is returned,
        // which may itself be null.
        string json = PlayerPrefs.GetString("GiftPopRuleData");
        if (!string.IsNullOrEmpty(json))
        {
            GiftPopRulesData data = JsonManager.StringToObject<GiftPopRulesData>(json);
            Instance.m_GiftsType = data.giftsType;
            return data.specialGiftsMap;
        }

        TextAsset binAsset = Resources.Load("DefaultGiftPopRuleData") as TextAsset;
        json = binAsset.ToString();
        if (!string.IsNullOrEmpty(json))
        {
            GiftPopRulesData data = JsonManager.StringToObject<GiftPopRulesData>(json);
            Instance.m_GiftsType = data.giftsType;
            return data.specialGiftsMap;
        }
        return null;
    }

    //通知存在名为pUIName的界面弹出
    public static bool NoticeUIShow(string pUIName)
    {
        // Every object receives the name and filters it itself. Returns false only for a null or
        // empty name.
        if (string.IsNullOrEmpty(pUIName))
            return false;

        var enumerator = Instance.m_GiftBapObjectDict.Values.GetEnumerator();

        while (enumerator.MoveNext())
        {
            var item = enumerator.Current;
            item.NoticeUIShow(pUIName);
        }
        return true;
    }

    public static bool NoticeUIMainShow(string pUIName)
    {
        // Same broadcast for UIMain openings, which objects count only through this path.
        if (string.IsNullOrEmpty(pUIName))
            return false;

        var enumerator = Instance.m_GiftBapObjectDict.Values.GetEnumerator();

        while (enumerator.MoveNext())
        {
            var item = enumerator.Current;
            item.NoticeUIMainShow(pUIName);
        }
        return true;
    }

    //通知存在名为pUIName的界面关闭
    public static bool NoticeUIClose(string pUIName)
    {
        // Broadcasts a closed UI name, which UIClose objects with that name count.
        if (string.IsNullOrEmpty(pUIName))
            return false;

        var enumerator = Instance.m_GiftBapObjectDict.Values.GetEnumerator();

        while (enumerator.MoveNext())
        {
            var item = enumerator.Current;
            item.NoticeUIClose(pUIName);
        }
        return false;
    }

    //通知剧情结束，是否存在等待触发该剧情结束触发的礼包
    public static void NoticeOnFinished(int endStoryID)
    {
        // Several objects waiting on the same story can all pop for a single finish.
        var enumerator = Instance.m_GiftBapObjectDict.Values.GetEnumerator();

        while (enumerator.MoveNext())
        {
            enumerator.Current.NoticeOnFinishedStory(endStoryID);
        }
    }

    public static void NoticeEnterGK(int pGKId)
    {
    }

    public static void DoSomethingBeforeFinishAction(int actionId, int storyId)
    {
        // Each object whose condition equals actionId pops at once.
        var enumerator = Instance.m_GiftBapObjectDict.Values.GetEnumerator();

        while (enumerator.MoveNext())
        {
            enumerator.Current.DoSomethingBeforeFinishAction(actionId, storyId);
        }
    }

    //通知出关，触发是否存在出关为结束的礼包
    public static void NoticeStopGK(int pGKId)
    {
        // Each enabled GKEnd object looks up the level row for pGKId and matches it against its
        // level filter.
        var enumerator = Instance.m_GiftBapObjectDict.Values.GetEnumerator();

        while (enumerator.MoveNext())
        {
            enumerator.Current.NoticeStopLevel(pGKId);
        }
    }
}
