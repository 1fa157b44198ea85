/*
 * ItemManager is a lazy singleton. It loads item definitions from Item/Item.xml into an id map and
 * manages four die-state slots: Invite, Relay, Revive and Sprint. Init must run first, because
 * ParseXml creates the map that EnterUnlimit, StopDieItem and UseItem read. EnterUnlimit resets
 * the slots, fills them from the enabled buff props and picks the first turn index. When the run
 * fails, ShowDieItem opens the UI for the slot whose index matches m_DieItemInex, or restarts the
 * run when there is none. UseDieItem applies that slot's item, spends one use and moves the index
 * on.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml;

public class ItemManager : ManagerBase
{
	/// <summary>
	/// Items built from the XML, keyed by id. It is rebuilt only by ParseXml.
	/// </summary>
	private Dictionary<int, ItemBase> m_mapItem;
    /// <summary>
    /// Per-slot item, remaining count and turn index. Reset rebuilds it, which restores every
    /// count.
    /// </summary>
    private Dictionary<DieStatus, DieItemSpec> m_mapDieStatus;
    private ItemSpec m_ItemSpec;
    private bool m_isDieSprint;
    /// <summary>
    /// Turn index. Only a slot whose DieItemSpec.index equals this value is offered or used.
    /// </summary>
    private int m_DieItemInex;
    //道具栏是否赋值过，点击了道具马上隐藏
    private bool m_canShowItem;
    private bool m_isDie;

    public ItemSpec gItemSpec
    {
        get
        {
            return m_ItemSpec;
        }
    }

    public int DieItemInex
    {
        get { return m_DieItemInex; }
        set { m_DieItemInex = value; }
    }

    public bool CanShowItem
    {
        get { return m_canShowItem; }
        set { m_canShowItem = value; }
    }

    public bool IsDieSprint
    {
        get { return m_isDieSprint; }
        set { m_isDieSprint = value; }
    }

    public bool IsDie
    {
        get { return m_isDie; }
        set { m_isDie = value; }
    }

    public ItemManager()
    {
        m_DieItemInex = 0;
        m_canShowItem = true;
        m_isDieSprint = false;
        m_isDie = false;
    }

    private static ItemManager m_sInstance;
    /// <summary>
    /// Creates the instance on first access and returns that same object on every later call.
    /// </summary>
    public static ItemManager Instance
    {
        get
        {
            if (m_sInstance == null)
            {
                m_sInstance = new ItemManager();
            }
            return m_sInstance;
        }
    }

    public override void Init()
    {
        base.Init();
        ParseXml();
    }

    public void EnterUnlimit()
    {
        Reset();
        // A fresh ItemSpec for each run, so values such as BuffTime written by PropsItem do not
        // carry over from the previous run.
        m_ItemSpec = new ItemSpec();
        UnlimitEnhance prop = UnlimitGlobal.instance.propEnhances;
        foreach (KeyValuePair<int, bool> kvp in prop.buffProps)
        {
            if (kvp.Value)
            {
                // Ids that are missing from the XML, or that map to null, are skipped.
                if (!m_mapItem.ContainsKey(kvp.Key) || m_mapItem[kvp.Key] == null)
                {
                    continue;
                }
                if (m_mapItem.ContainsKey(kvp.Key))
                {
                    // The item's Type number is cast to DieStatus to pick a slot. Types that match
                    // none of the four slots only reach the Type == 0 check below.
                    DieStatus status = (DieStatus)m_mapItem[kvp.Key].Type;
                    if (m_mapDieStatus.ContainsKey(status))
                    {
                        m_mapDieStatus[status].itemBase = m_mapItem[kvp.Key];
                    }
                    if (m_mapItem[kvp.Key].Type == 0)
                    {
                        // Id 1001 is not applied directly. Instead, it opens the rush UI in its
                        // begin mode.
                        if (kvp.Key == 1001)
                        {
                            UIRush rush = UIManager.GetUI<UIRush>();
                            rush.ForBegin();
                            rush.OnPopIn();
                        }
                        else
                        {
                            UseItem(kvp.Key);
                        }
                    }
                }
            }
        }
        //在宣战约战同时下，宣战优先
        if (m_mapDieStatus[DieStatus.Invite].itemBase != null && m_mapDieStatus[DieStatus.Relay].itemBase != null)
        {
            m_mapDieStatus[DieStatus.Relay].itemBase = null;
        }
        // Runs after the Relay slot may have been cleared, so the starting index reflects the
        // final slot contents.
        SetFirstDieItemInex();
    }

    public void Reset()
    {
        m_DieItemInex = 0;
        m_canShowItem = true;
        m_isDieSprint = false;
        m_isDie = false;

        // Reset rebuilds the dictionary first, because the two Instantiate calls write into its
        // Revive and Invite entries.
        InitMapDieStatus();
        InstantiateReviveItem();
        InstantiateInviteItem();
    }

    public void StopDieItem()
    {
        //进入游戏后，没点开始按键就返回商场，还在死道具里
        if (m_mapItem.ContainsKey(1001) && m_mapItem[1001] != null)
        {
            (m_mapItem[1001] as SprintItem).OnOver();
        }
        // Also ends any sprint item assigned to the Sprint slot, in addition to item 1001.
        if (m_mapDieStatus[DieStatus.Sprint].itemBase != null)
        {
            (m_mapDieStatus[DieStatus.Sprint].itemBase as SprintItem).OnOver();
        }
    }

    public void UseItem(int id)
    {
        if (m_mapItem.ContainsKey(id))
        {
            m_mapItem[id].Apply();
        }
    }

    public void UseDieItem()
    {
        //只能有一个状态使用道具
        foreach (KeyValuePair<DieStatus, DieItemSpec> kvp in m_mapDieStatus)
        {
            // For example, with index 1 and the Revive slot holding an item with count 2, that
            // item's Apply runs and the count drops to 1.
            if (kvp.Value.itemBase != null && kvp.Value.count > 0 && kvp.Value.index == m_DieItemInex)
            {
                kvp.Value.itemBase.Apply();
                kvp.Value.count--;
                // Moves the index only after the count is decremented, so a slot that was just
                // emptied is not picked again.
                SetDieItemIndex();
                m_canShowItem = true;
                break;
            }
        }
    }

    private void SetDieItemIndex()
    {
        // Picks the first slot, in dictionary enumeration order, that has an item, has uses left
        // and has a different index. For example, after a revive at index 1 with no Sprint item,
        // nothing qualifies, so the index stays at 1 and Revive is offered again for its second
        // use.
        foreach (KeyValuePair<DieStatus, DieItemSpec> kvp in m_mapDieStatus)
        {
            if (kvp.Value.count > 0 && kvp.Value.itemBase != null && kvp.Value.index != m_DieItemInex)
            {
                m_DieItemInex = kvp.Value.index;
                break;
            }
        }
    }

    //检索道具并赋值
    public void ShowDieItem()
    {
        m_isDie = true;
        bool bJump = true;
        foreach (KeyValuePair<DieStatus, DieItemSpec> kvp in m_mapDieStatus)
        {
            //had not shoot item yet
            if (kvp.Value.itemBase != null && kvp.Value.count > 0 && kvp.Value.index == m_DieItemInex)
            {
                if (kvp.Key == DieStatus.Invite)
                {
                    UIManager.GetUI<UIRunup>().OnPopUp(UnlimitGlobal.instance.friendRunup);
                }
                else if (kvp.Key == DieStatus.Relay)
                {
                    UIManager.GetUI<UIRunup>().OnPopUp(UnlimitGlobal.instance.propRunup);
                }
                else if (kvp.Key == DieStatus.Revive)
                {
                    UIManager.GetUI<UIRevive>().Show(MoneyType.Diamond, CsvTable<ReviveGroup>.GetRow(2).Price, "燃油耗光了，拓海，让我们继续策马", "复活只剩下两次");
                }
                else if (kvp.Key == DieStatus.Sprint)
                {
                    UIRush rush = UIManager.GetUI<UIRush>();
                    rush.ForDead();
                    rush.OnPopIn();
                }
                    
                bJump = false;
                break;
            }
        }
        //have no items 
        if (bJump)
        {
            // When no slot matches the current index, the run restarts through PlayAgain(false).
            GKManager.PlayAgain(false);
        }
    }

    private void SetFirstDieItemInex()
    {
        // Stops at the first slot that holds an item. If that slot is Sprint, the index keeps
        // whatever value it already had.
        foreach (KeyValuePair<DieStatus, DieItemSpec> kvp in m_mapDieStatus)
        {
            //前面的状态赋值过道具
            if (kvp.Value.itemBase != null)
            {
                if (kvp.Key == DieStatus.Invite)
                {
                    m_DieItemInex = 0;
                }
                else if (kvp.Key == DieStatus.Relay)
                {
                    m_DieItemInex = 0;
                }
                else if (kvp.Key == DieStatus.Revive)
                {
                    m_DieItemInex = 1;
                }
                break;
            }
        }
    }

    private void ParseXml()
    {
        m_mapItem = new Dictionary<int, ItemBase>();
        string path = "Item/Item.xml";
        AssetResOut assetRes = AssetManager.GetFinishLoadAsset(path);
        if (assetRes != null)
        {
            string strContent = assetRes.GetText();
            XmlNode root = XMLManager.GetRootNode(strContent);
            if (root != null)
            {
                XmlNodeList xmlItemList = root.SelectNodes("Item");
                foreach (XmlNode xmlItem in xmlItemList)
                {
                    // A missing value, type or id attribute makes the .Value access throw.
                    string strValue = xmlItem.Attributes["value"].Value;
                    int type = 0;
                    // A type that fails to parse stays 0. canUseAtOnce is true only when the raw
                    // type text is exactly "0".
                    int.TryParse(xmlItem.Attributes["type"].Value, out type);
                    bool canUseAtOnce = xmlItem.Attributes["type"].Value.Equals("0");
                    int id = 0;
                    if (int.TryParse(xmlItem.Attributes["id"].Value, out id))
                    {
                        ItemBase item = ItemFactory.CreateItem(id, strValue, canUseAtOnce, type);
                        // Dictionary.Add throws if two Item nodes share the same id.
                        m_mapItem.Add(id, item);
                    }
                }
            }
        }
    }

    private void InitMapDieStatus()
    {
        this.m_mapDieStatus = new Dictionary<DieStatus, DieItemSpec>();
        // Invite and Relay both use index 0, which is why EnterUnlimit clears Relay when both are
        // filled. Revive (count 2) uses index 1 and Sprint uses index 2.
        m_mapDieStatus.Add(DieStatus.Invite, new DieItemSpec(1, null, 0));
        m_mapDieStatus.Add(DieStatus.Relay, new DieItemSpec(1, null, 0));
        m_mapDieStatus.Add(DieStatus.Revive, new DieItemSpec(2, null, 1));
        m_mapDieStatus.Add(DieStatus.Sprint, new DieItemSpec(1, null, 2));
    }

    private void InstantiateReviveItem()
    {
        // The Revive slot always gets an item, with id 1001 and type 4.
        ItemBase item = new ReviveItem(1001, string.Empty, false, 4);
        this.m_mapDieStatus[DieStatus.Revive].itemBase = item;
    }

    private void InstantiateInviteItem()
    {
        // The Invite slot is filled only when isFriendRunup is set. Otherwise it is left null.
        if( !UnlimitGlobal.instance.isFriendRunup)
        {
            m_mapDieStatus[DieStatus.Invite].itemBase = null;
            return;
        }
        ItemBase item = new InviteItem(2001, "0.5", false, 1);
        this.m_mapDieStatus[DieStatus.Invite].itemBase = item;
    }
}
