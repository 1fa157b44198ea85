/*
 * Decides, for one gift-pop table row, when a gift bag panel pops up in response to UI opens and
 * closes, level ends, finished stories and story actions. The constructor reads the row's pop
 * type, pop rule, gift bag id and story condition, may preload the interval counter, and builds a
 * car, weapon or level id filter through SetGfitPopObjectIds. The UI handlers filter on
 * m_IsEnable, pop type and UI name, advance m_CurPopInterval, then ask IsFitShowGiftUI, which
 * checks store presence and story progress before IsCanActivePop applies the interval rule and may
 * reset the counter. NoticeStopLevel goes to IsCanActivePop directly, while the story and action
 * handlers show at once. Every pop ends in UIGiftPay except the UIEnhancePopup path, which calls
 * that panel instead.
 */
using System;
using System.Collections.Generic;

namespace Assets.Scripts.GiftBagPopObject
{
    public class GiftBagPopObject
    {
        #region

        public const int GiftBagPopFirst = 0;

        #endregion

        #region public Members

        /// <summary>
        /// 表现数据
        /// </summary>
        public GiftPopData m_GiftPopData;
        #endregion

        #region Private Members

        /// <summary>
        /// Chooses which handler reacts: UIOpen and AfterStoryUIOpen for NoticeUIShow and
        /// NoticeUIMainShow, UIClose for NoticeUIClose, and GKEnd for NoticeStopLevel. The handlers
        /// turn DontShow objects away.
        /// </summary>
        public GiftBagPopType m_PopType;
        /// <summary>
        /// Derived from a pop rule by setPopMaxInterval. -1 means pop on every match, 0 means pop
        /// only while the counter is at most 1, and a positive n means pop once the counter passes
        /// n.
        /// </summary>
        private int PopMaxInterval;
        /// <summary>
        /// Counts matching events since the last pop. The constructor presets it to PopMaxInterval
        /// when the condition story can already activate, and IsCanActivePop sets it back to 0 when
        /// it pops.
        /// </summary>
        public int m_CurPopInterval;
        /// <summary>
        /// Set from the row's UI name only for the UI open and close types. It is compared with
        /// each notified UI name and handed to UIGiftPay as the trigger UI.
        /// </summary>
        public string m_UIName = string.Empty;
        public bool m_IsEnable;//表示此继承体响应

        /// <summary>
        /// Story or action id that the pop waits for. A value of 0 skips the constructor's preset,
        /// and a value of 0 or less skips the story check in IsFitShowGiftUI.
        /// </summary>
        private int m_GiftPopCondition = -1;
        /// <summary>
        /// Story id recorded by DoSomethingBeforeFinishAction or found by the fallback lookup in
        /// IsFitShowGiftUI.
        /// </summary>
        private int m_StoryId = -1;
        private int m_giftBagID;

        private bool m_isFitShowGiftUI;

        private bool m_AllPassLevelFit;

        /// <summary>
        /// Level filter for GKEnd objects. A single 0 in the ids sets m_AllPassLevelFit so that
        /// every level matches; the 0 is still stored, which keeps the list non-empty for
        /// NoticeStopLevel.
        /// </summary>
        private List<int> m_LevelIdList;

        /// <summary>
        /// Car id filter, built only for UIEnhancePopup objects. A lone 0 sets m_AllCarFit instead
        /// of naming a car.
        /// </summary>
        public List<int> m_CarIdList;
        public bool m_AllCarFit;

        /// <summary>
        /// Weapon id filter for UIWeapon objects, built the same way, with AllWeaponFit covering
        /// the single-0 case.
        /// </summary>
        private List<int> m_WeaponIdList;

        #endregion

        #region Public Methods

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="giftPopData"></param>
        public GiftBagPopObject(GiftPopData giftPopData)
        {
            // PopMaxInterval must be set before the preset below copies it. m_PopType must be set
            // before SetGfitPopObjectIds, because that method branches on it.
            m_GiftPopData = giftPopData;
            setPopMaxInterval(m_GiftPopData.PopRule);
            m_PopType = (GiftBagPopType)giftPopData.PopType;
            m_giftBagID = giftPopData.GiftBagID;
            m_GiftPopCondition = giftPopData.GiftPopCondition;

            // When the condition story can already activate, the counter starts at the maximum so
            // that the first matching event pops. For example, PopRule 3 gives PopMaxInterval 2,
            // and the first event raises the counter to 3, which passes 2. CarShop rows get this
            // preset only while StoryCondition.IsInStoryTutorial(6083) holds.
            if (m_GiftPopCondition != 0)
            {
                var storyObject = StoryManager.GetStoryObject(m_GiftPopCondition);
                if (storyObject != null && storyObject.CanActive())
                {
                    if (m_GiftPopData.GfitPopUIName == "CarShop")
                    {
                        if (StoryCondition.IsInStoryTutorial(6083))
                        {
                            m_CurPopInterval = PopMaxInterval;
                        }
                    }
                    else
                    {
                        m_CurPopInterval = PopMaxInterval;
                    }
                }
                    
            }

            SetGfitPopObjectIds(m_GiftPopData.GfitPopObjectIds);
        }

        /// <summary>
        /// The public setter lets outside code preload or reset the counter that IsCanActivePop
        /// reads.
        /// </summary>
        public int CurPopInterval
        {
            get { return m_CurPopInterval; }
            set
            {
                m_CurPopInterval = value;
            }
        }

        public int GiftBagID
        {
            get
            {
                return m_giftBagID;
            }
            private set
            {
                m_giftBagID = value;
            }
        }

        public List<int> WeaponIdList
        {
            get
            {
                return m_WeaponIdList;
            }
            private set
            {
                m_WeaponIdList = value;
            }
        }

        public bool AllWeaponFit
        {
            get;
            private set;
        }

        /// <summary>
        /// Rebuilds the id filter for this object's pop type, replacing any earlier list.
        /// GiftBagPopManager calls this again with ids taken from the rule JSON. Pop types other
        /// than the UI and GKEnd types get no filter.
        /// </summary>
        public void SetGfitPopObjectIds(int[] gfitPopObjectIds)
        {
            if (m_PopType == GiftBagPopType.UIOpen || m_PopType == GiftBagPopType.AfterStoryUIOpen || m_PopType == GiftBagPopType.UIClose)
            {
                m_UIName = m_GiftPopData.GfitPopUIName;
                if (m_UIName == "UIEnhancePopup")
                {  
                    m_CarIdList = new List<int>();
                    // A lone 0 means any car: [0] sets m_AllCarFit. A list such as [3,0] stores
                    // both ids as specific cars and leaves the flag as it was.
                    if (gfitPopObjectIds.Length == 1 && gfitPopObjectIds[0] == 0)
                    {
                        m_AllCarFit = true;
                        m_CarIdList.Add(gfitPopObjectIds[0]);
                    }
                    else
                    {
                        for (int i = 0; i < gfitPopObjectIds.Length; i++)
                        {
                            m_CarIdList.Add(gfitPopObjectIds[i]);
                        }
                    }
                }
                else if (m_UIName == "UIWeapon")
                {
                    m_WeaponIdList = new List<int>();
                    if (gfitPopObjectIds.Length == 1 && gfitPopObjectIds[0] == 0)
                    {
                        AllWeaponFit = true;
                        m_WeaponIdList.Add(gfitPopObjectIds[0]);
                    }
                    else
                    {
                        for (int i = 0; i < gfitPopObjectIds.Length; i++)
                        {
                            m_WeaponIdList.Add(gfitPopObjectIds[i]);
                        }
                    }
                }
            }
            else if (m_PopType == GiftBagPopType.GKEnd)
            {
                m_LevelIdList = new List<int>();
                if (gfitPopObjectIds.Length == 1 && gfitPopObjectIds[0] == 0)
                {
                    m_AllPassLevelFit = true;
                    m_LevelIdList.Add(gfitPopObjectIds[0]);
                }
                else
                {
                    // Cleared here because this method can run again, so a later specific list
                    // replaces an earlier all-levels setting.
                    m_AllPassLevelFit = false;
                    for (int i = 0; i < gfitPopObjectIds.Length; i++)
                    {
                        m_LevelIdList.Add(gfitPopObjectIds[i]);
                    }
                }
            }
        }

        //响应UI打开事件（所有的界面打开均通知给此函数）
        public void NoticeUIShow(string pUIName)
        {
            // UIMain openings are counted only through NoticeUIMainShow, so this path ignores
            // them.
            if (m_UIName == "UIMain" && pUIName == "UIMain")
                return;

            //进入战斗就已经惰性初始化，此时经常会判断UI是否存在，进入战斗就监听不到某个UI的弹出了
            if(!m_IsEnable)
            {
                return;
            }

            if (m_PopType == GiftBagPopType.DontShow)
            {
                return;
            }

            // Only UIOpen and AfterStoryUIOpen objects whose UI name matches the notified name get
            // past this check.
            if (m_UIName != pUIName || (m_PopType != GiftBagPopType.UIOpen && m_PopType != GiftBagPopType.AfterStoryUIOpen))
            {
                return;
            }

            // The counter advances on every matching open, whether or not the fit checks below
            // pass.
            m_CurPopInterval++;
            if (IsFitShowGiftUI())
            {
                // For UIEnhancePopup the gift is offered through that panel rather than through
                // UIGiftPay. This happens only when the panel's current car id is in m_CarIdList
                // or m_AllCarFit is set.
                if (m_UIName == "UIEnhancePopup")
                {
                    if (m_CarIdList.Contains(UIManager.GetUI<UIEnhancePopup>().GetCurCarId()) || m_AllCarFit)
                    {
                        UIManager.GetUI<UIEnhancePopup>().Refle2shOneKeyMaxGift((int)m_giftBagID);
                    }           
                }
                else
                {
                    UIGiftPayShow();
                }
            }
        }

        //响应主界面打开事件
        public void NoticeUIMainShow(string pUIName)
        {
            // Same filters and counting as NoticeUIShow, applied only when a UIMain object
            // receives UIMain.
            if (m_UIName == "UIMain" && pUIName == "UIMain")
            {
                if (!m_IsEnable)
                {
                    return;
                }
                if (m_PopType == GiftBagPopType.DontShow)
                {
                    return;
                }
                if (m_UIName != pUIName || (m_PopType != GiftBagPopType.UIOpen && m_PopType != GiftBagPopType.AfterStoryUIOpen))
                {
                    return;
                }
                m_CurPopInterval++;
                if (IsFitShowGiftUI())
                {
                    UIGiftPayShow();
                }
            }
        }

        /// <summary>
        /// Same flow as NoticeUIShow, but only for UIClose objects and without the UIEnhancePopup
        /// branch.
        /// </summary>
        public void NoticeUIClose(string pUIName)
        {
            //进入战斗就已经惰性初始化，此时经常会判断UI是否存在，进入战斗就监听不到某个UI的弹出了
            if (!m_IsEnable)
            {
                return;
            }

            if (m_PopType == GiftBagPopType.DontShow)
            {
                return;
            }

            if (m_UIName != pUIName || m_PopType != GiftBagPopType.UIClose)
            {
                return;
            }

            m_CurPopInterval++;
            if (IsFitShowGiftUI())
            {
                UIGiftPayShow();
            }
        }

        //响应游标触发关卡
        public void NoticeEnterLevel(int tLevelId)
        {
            //进入战斗就已经惰性初始化，此时经常会判断UI是否存在，进入战斗就监听不到某个UI的弹出了
            if (!m_IsEnable)
            {
                return;
            }

            if (m_PopType != GiftBagPopType.GKStart)
            {
            }
        }

        //响应游标关闭关卡
        public void NoticeStopLevel(int tLevelId)
        {
            //进入战斗就已经惰性初始化，此时经常会判断UI是否存在，进入战斗就监听不到某个UI的弹出了
            if (!m_IsEnable)
            {
                return;
            }

            if (m_PopType == GiftBagPopType.DontShow)
            {
                return;
            }

            if (m_PopType != GiftBagPopType.GKEnd)
            {
                return;
            }

            Dictionary<int, Level> chapterData = CsvTable<Level>.GetTable();
            Level curLevel = CsvTable<Level>.GetRow(tLevelId);
            // In chapter 1 the sequence number is shifted down by 2 and clamped at 0 before
            // matching. Seq 5 gives 3, and seq 1 or 2 gives 0; other chapters use Seq unchanged.
            int tClearLevelID = curLevel.Seq;
            if (curLevel.Chapter == 1)
            {
                if (tClearLevelID <= 2)
                {
                    tClearLevelID = 0;
                }
                else
                {
                    tClearLevelID -= 2;
                }
            }

            // Matches when the list holds the level id itself or the adjusted sequence, or when
            // all levels fit. The constructor builds this list for every GKEnd object.
            if (m_LevelIdList.Count == 0 || (!m_LevelIdList.Contains(tLevelId) && !m_LevelIdList.Contains(tClearLevelID) && !m_AllPassLevelFit))
            {
                return;
            }

            // Level-end pops check only the interval rule. Store presence and story progress from
            // IsFitShowGiftUI are not checked here.
            m_CurPopInterval++;
            if (IsCanActivePop())
            {
                UIGiftPayShow();
            }

        }

        //响应剧情结束
        public void NoticeOnFinishedStory(int endStoryID)
        {
            if (!m_IsEnable)
            {
                return;
            }

            if (m_PopType == GiftBagPopType.DontShow)
            {
                return;
            }

            // Pops straight away, without the counter or IsFitShowGiftUI, for any type whose
            // condition equals the finished story. AfterStoryUIOpen objects wait for their UI to
            // open instead.
            if ((m_GiftPopCondition != endStoryID)  || m_PopType == GiftBagPopType.AfterStoryUIOpen)
                return;

            UIGiftPayShow();
        }

        public void DoSomethingBeforeFinishAction(int actionId,int storyId)
        {
            if (!m_IsEnable)
            {
                return;
            }

            if (m_PopType == GiftBagPopType.DontShow)
            {
                return;
            }

            // Pops immediately when the condition equals the action id, keeping the story id in
            // m_StoryId.
            if (m_GiftPopCondition == actionId)
            {
                m_StoryId = storyId;
                UIGiftPayShow();
            }

        }

        public void UIGiftPatShowWithArg(System.Object[] pArgs)
        {
            // Stamps the shared UIGiftPay panel with this object's trigger condition and UI name
            // before showing this gift bag. UIGiftPayShow does the same, assigning the fields in
            // the other order.
            UIManager.GetUI<UIGiftPay>().TriggerPopCondition = m_GiftPopCondition;
            UIManager.GetUI<UIGiftPay>().TriggerPopUIName = m_UIName;
            UIManager.GetUI<UIGiftPay>().Show((int)m_giftBagID);
        }
        //响应界面打开
        public void UIGiftPayShow()
        {
            UIManager.GetUI<UIGiftPay>().TriggerPopUIName = m_UIName;
            UIManager.GetUI<UIGiftPay>().TriggerPopCondition = m_GiftPopCondition;
            UIManager.GetUI<UIGiftPay>().Show(m_giftBagID);
        }

        //是否适合弹出
        public bool IsFitShowGiftUI()
        {
            // Store presence is checked first. A gift bag that UIStore.CheckPresent rejects never
            // reaches IsCanActivePop, so its counter is not reset.
            if (!UIStore.CheckPresent(m_giftBagID))
                return false;

            if (m_GiftPopCondition > 0)
            {
                // When a story object exists for the condition, CarShop outside tutorial 6083
                // needs only the interval rule. Otherwise the story must be finished, and && skips
                // IsCanActivePop, with its counter reset, until it is.
                var storyObject = StoryManager.GetStoryObject(m_GiftPopCondition);
                if (storyObject != null)
                {
                    if (m_UIName == "CarShop" && !StoryCondition.IsInStoryTutorial(6083))
                        return IsCanActivePop();
                    return storyObject.IsStoryFinished() && IsCanActivePop();      
                }
                else
                {
                    // When no story object exists under that id, the condition is mapped to a
                    // story id through StoryManager.FindStoryId, and that story must be finished.
                    // If no story id is found, only CarShop outside tutorial 6083 can still pop.
                    m_StoryId = StoryManager.FindStoryId(m_GiftPopCondition);
                    if (m_StoryId > 0)
                    {
                        storyObject = StoryManager.GetStoryObject(m_StoryId);
                        if (storyObject != null && storyObject.IsStoryFinished())
                        {
                            return IsCanActivePop();
                        }
                    }
                    else
                    {
                        if (m_UIName == "CarShop" && !StoryCondition.IsInStoryTutorial(6083))
                        {
                            return IsCanActivePop();
                        }
                    }
                }
            }
            else
            {
                return IsCanActivePop();
            }

            // Any other case, such as a mapped story that is not yet finished, returns false.
            return false;
        }

        //判断弹出礼包窗口的条件是否满足
        public bool IsCanActivePop()
        {
            // Disabled objects never pop, including from NoticeStopLevel, which calls this method
            // directly.
            if (!m_IsEnable)
            {
                return false;
            }

            if (PopMaxInterval == -1)
            {
                return true;
            }

            // With PopMaxInterval 2 the counter goes 1 and 2 (false), then 3 (true, reset to 0),
            // so every third match pops. With 0 the counter is never reset here, so only the match
            // that brings it to 1 passes.
            if (PopMaxInterval == 0 && m_CurPopInterval <= 1)
            {
                return true;
            }
            else if (PopMaxInterval > 0 && m_CurPopInterval > PopMaxInterval)
            {
                m_CurPopInterval = 0;
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// A popRule of n becomes n-1. So 0 gives -1 (always pop), 1 gives 0 (first match only),
        /// and 3 gives 2 (every third match). A negative rule gives 99999, so a pop needs the
        /// counter above 99999.
        /// </summary>
        public void setPopMaxInterval(int _popRule)
        {
            if (_popRule < 0)
                PopMaxInterval = 99999;
            else
                PopMaxInterval = _popRule - 1;
        }
    }
    #endregion
}
