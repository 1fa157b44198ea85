using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The chapter map ("Chapters"): shows one chapter through chapterDetail, the arrows go to the
/// previous chapter or to the next one reached, and picking an unlocked level loads it into
/// RaceLevel.Need and opens "Ready". The statics work out the player's progress from the levels'
/// unlock state (GKObject.active) and MapSave.
/// </summary>
public class UIMap : UIBase
{
    /// <summary>
    /// Level the map scrolls to when its chapter is next drawn; -1 for none.
    /// </summary>
    public static int focusGKID = -1;

    /// <summary>
    /// The level node last picked.
    /// </summary>
    public static MapLevelBase focus { get; private set; }

    public MapChapterDetail chapterDetail;
    public GameObject btnPrev;
    public GameObject btnNext;

    public int CurChapter { get; private set; }

    private int m_GoToChapter;

    /// <summary>
    /// The last unlocked level in chapter and level order (the first level when none is), and
    /// LevelGlobal.lastestGKPos set to its place.
    /// </summary>
    public static int GetLastestLevelByCal()
    {
        int latest = 0;
        Dictionary<int, MapChapter> chapters = ChapterManager.Instance.chapters;
        for (int c = 1; c <= chapters.Count; c++)
        {
            MapChapter chapter;
            if (!chapters.TryGetValue(c, out chapter))
            {
                continue;
            }
            for (int i = 0; i < chapter.gkCount; i++)
            {
                int id = chapter[i].ID;
                if (!GKManager.GetGKObject(id).active)
                {
                    return latest > 0 ? latest : id;
                }
                latest = id;
                LevelGlobal.lastestGKPos.Set(c, i + 1);
            }
        }
        return latest;
    }

    /// <summary>
    /// The level after the one being played (MapSave.playingLevel): the next of its chapter, else
    /// the first of the next chapter, else the same level.
    /// </summary>
    public static int getNextLevelIdByCurId()
    {
        int cur = Save.GetMapData().playingLevel;
        MapChapter chapter = LevelGlobal.GetChapter(cur);
        if (chapter == null)
        {
            return cur;
        }
        ChapterManager cm = ChapterManager.Instance;
        Level next = cm.Get(chapter.ID, chapter.GetGkIndex(cur) + 1);
        if (next == null)
        {
            next = cm.Get(chapter.ID + 1, 1);
        }
        return next != null ? next.ID : cur;
    }

    public static void SetWillPlayingLevel(int pId)
    {
        Save.GetMapData().willPlayingLevel = pId;
        focusGKID = pId;
    }

    /// <summary>
    /// Unlocks the level after the one being played and returns it; with pEffect the map shows the
    /// unlock effect on it when next drawn.
    /// </summary>
    public int UnlockNext(bool pEffect)
    {
        int id = getNextLevelIdByCurId();
        GKObject gk = GKManager.GetGKObject(id);
        if (gk != null && !gk.active)
        {
            GKManager.SetGKActive(id);
            if (pEffect)
            {
                chapterDetail.unlockID = id;
                chapterDetail.isForceReflesh = true;
            }
        }
        GetLastestLevelByCal();
        return id;
    }

    /// <summary>
    /// Opens the map on level pLevel (1-based) of chapter pChapter.
    /// </summary>
    public void GoTo(int pChapter, int pLevel)
    {
        Level lv = ChapterManager.Instance.Get(pChapter, pLevel);
        if (lv == null)
        {
            return;
        }
        focusGKID = lv.ID;
        PopupControl.instance.CloseAll();
        if (InShowing())
        {
            ShowChapter(pChapter);
        }
        else
        {
            m_GoToChapter = pChapter;
            UIChange.instance.JumpTo("Chapters");
        }
    }

    public void UpdateArrows()
    {
        btnPrev.SetActive(CurChapter > 1);
        btnNext.SetActive(CurChapter < LevelGlobal.lastestGKPos.chapterSeq && ChapterManager.Instance[CurChapter + 1] != null);
    }

    public void OnPrev()
    {
        ShowChapter(CurChapter - 1);
    }

    public void OnNext()
    {
        ShowChapter(CurChapter + 1);
    }

    public override void OnLoad()
    {
        base.OnLoad();
        chapterDetail.selectLevel += OnSelectLevel;
        chapterDetail.loaded += chapterDetail.PlayUnlockEffect;
    }

    /// <summary>
    /// Drawn when the screen becomes active: the chapter asked by GoTo, else the chapter of the
    /// level to play next, else of the latest level.
    /// </summary>
    void OnEnable()
    {
        int latest = GetLastestLevelByCal();
        int chapter = m_GoToChapter;
        m_GoToChapter = 0;
        if (chapter <= 0)
        {
            int will = Save.GetMapData().willPlayingLevel;
            MapChapter mc = LevelGlobal.GetChapter(will > 0 ? will : latest);
            chapter = mc != null ? mc.ID : 1;
        }
        ShowChapter(chapter);
    }

    private void ShowChapter(int pChapter)
    {
        if (ChapterManager.Instance[pChapter] == null)
        {
            return;
        }
        CurChapter = pChapter;
        chapterDetail.Load(pChapter);
        UpdateArrows();
    }

    private void OnSelectLevel(MapLevelBase pLevel)
    {
        if (!GKManager.GetGKObject(pLevel.id).active)
        {
            return;
        }
        if (focus != null)
        {
            focus.Selected(false);
        }
        focus = pLevel;
        pLevel.Selected(true);
        RaceLevel.Need.Load(pLevel.id);
        UIChange.instance.ChangeTo("Ready");
    }
}
