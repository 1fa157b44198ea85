/*
 * Shows a reward as a row of pooled icons. Show makes sure the pool exists, creates one Icon for
 * each prop entry through SetProp, and then has ContainerHLayout reposition them. Coins are added
 * to the prop entries under CoinProp, and a RefleshSlots event fires if any entry has the
 * ChangeCarRepair type. OnDisable deactivates all icons so the next Show reuses them.
 */
using UnityEngine;

public class RewardPresent : MonoBehaviour 
{
    #region Member

    public const int CoinProp = 1002000;

    #region Setting

    public GameObject propDrop;

    PersistPool<Icon> props;

    public ContainerHLayout layout;
    #endregion // end setting 

    #endregion // end member

    #region Call


    // init or after reset
    // null -> enable
    void Awake()
    {
        if (props == null)
        {
            Transform tr = layout.transform;

            GameObject go = tr.gameObject;

            props = new PersistPool<Icon>(propDrop, go);
        }
    }

    public void Show(RewardInfo info)
    {
        // Awake is called directly so Show works even before Unity has run Awake. The null check
        // makes the repeated call harmless.
        Awake();

        SetProp(info);
        layout.Reposition();
    }

    public void SetProp(RewardInfo info)
    {
        // This changes info.PropDict itself: CoinBase + CoinGather is added to the CoinProp entry,
        // which is created at 0 when absent. For example, base 100 and gather 20 with no entry
        // give 120. The coin entry is therefore always present, so at least one icon appears.
        var extendInfo = info.PropDict;
        if (!extendInfo.ContainsKey(CoinProp))
        {
            extendInfo.Add(CoinProp, 0);
        }
        extendInfo[CoinProp] += (info.CoinBase + info.CoinGather);
        var dictProp = CsvTable<Prop>.GetTable();
        var imgDict = CsvTable<Img>.GetTable();
        Prop row = null;
        Img img = null;
        bool isChangeCarRepair = false;
        foreach (var data in extendInfo)
        {
            // Direct indexing: every prop key, and the ImgID of its row, must exist in their
            // tables.
            row = dictProp[data.Key];
            img = imgDict[row.ImgID];
            UIAtlas alta = UIGlobal.GetAltas(img.Altas);
            Icon item = props.Generate();            
            item.SetContent(img.Name, 1f, alta);
            item.count = data.Value;            
            // Once a ChangeCarRepair prop is seen, the flag stays true for the remaining entries.
            if (!isChangeCarRepair)
            {
                isChangeCarRepair = row.Type == (int)PropType.ChangeCarRepair;
            }
        }
        if (isChangeCarRepair)
        {
            EventManager.TriggerEvent(EventKey.RefleshSlots);
        }         
    } 
     
    void OnDisable()
    {
        props.OnDisable();
    }
    #endregion // end applyLayout
}
