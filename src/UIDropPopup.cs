/*
 * Popup listing where a part can be obtained. Show copies the part icon and texts and grows a
 * reusable pool of DropEntry children to the number of place strings. It then fills each entry
 * with chapter, level, level-type name and open state, and hides unused entries. An entry's jump
 * event opens the map at its chapter and level.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 掉落途径。
/// </summary>
public class DropPlace
{
    public string race;
    public int chapter;
    public int level;
}

/// <summary>
/// 产出地弹窗。
/// </summary>
public class UIDropPopup : UIPopup
{
    public PJIcon pj;
    public UILabel lbName;
    public UILabel lbDes;
    public GameObject dropPrefab;
    public UIGrid grid;
    private List<DropEntry> entrys;

    public override void OnLoad()
    {
        base.OnLoad();
        entrys = new List<DropEntry>();
        // Inactive entries still take part in grid layout.
        grid.hideInactive = false;
    }

    private void JumpToMap(int chapter, int level)
    {
        var mapUI = UIManager.GetUI<UIMap>();
        mapUI.GoTo(chapter, level);
    }
    /// <summary>
    /// 根据产出地点刷新。
    /// </summary>
    /// <param name="datas"></param>
    public void Show(PJIcon pj, string name, string[] datas, string des)
    {
        pj.Paste(this.pj);
        lbName.text = name;
        lbName.color = pj.color;
        lbDes.text = des;
        int dataCount = datas.Length;
        // Only missing entries are created, e.g. 3 existing entries and 5 strings add 2 and
        // reposition once after the last; with fewer strings nothing is added.
        int offset = dataCount - entrys.Count;
        while (offset > 0)
        {
            GameObject go = NGUITools.AddChild(grid.gameObject, dropPrefab);
            DropEntry obj = go.GetComponent<DropEntry>();
            obj.jump += JumpToMap;
            entrys.Add(obj);
            --offset;
            if (offset <= 0)
            {
                grid.Reposition();
            }
        }

        bool isvisible = false;
        ChapterManager cm = ChapterManager.Instance;
        for (int i = 0; i < entrys.Count; ++i)
        {
            isvisible = i < dataCount;
            if (isvisible)
            {
                string[] res = datas[i].Split('-');
                // Strings must be chapter-level pairs; anything else is skipped and that entry
                // keeps its previous content.
                if (res.Length != 2)
                    continue;
                DropPlace dp = new DropPlace();
                int.TryParse(res[0], out dp.chapter);
                int.TryParse(res[1], out dp.level);
                var chapter = cm[dp.chapter];
                // Levels in the string are 1-based while the chapter indexer is 0-based, so "2-3"
                // reads index 2 of chapter 2.
                int levelIndex = dp.level - 1;
                var gkType = GKManager.GetGKObject(chapter[levelIndex].ID).gkType;
                dp.race = GKDispose.GetGKTypeName(gkType);
                var level = cm.Get(dp.chapter, dp.level);
                bool isOpened = GKManager.GetGKObject(level.ID).active;
                entrys[i].Show(dp, isOpened);
            }
            entrys[i].gameObject.SetActive(isvisible);
        }
        OnPopIn();
    }
}
