/*
 * Builds a scrolling panel of activity cards from the JSON in Config.HuoDongJason, only on the
 * first enable of this component. Consume entries whose item fails UIStore.CheckPresent are nulled
 * first. Generate then adds a prefab copy under the wrap's GameObject for each remaining consume
 * entry, then for each jump entry, and hands each one the next static ID. While the component is
 * enabled, Deal listens for store purchases and asks the WrapScroll to delete matching consume
 * cards, nulling them in data so later passes skip them.
 */
using System.Diagnostics;
using UnityEngine;

public class ActivityContainer : MonoBehaviour
{
    public GameObject prefab;
    //首次打开活动面板
    private bool isCached;
    //活动配置数据
    private string json;
    //区分活动的实例标识ID
    private static int ID;
    //活动数据对象
    private HuoDongData data;
    public WrapScroll scroll;
    private void Awake()
    {
        // ID is static and is reset here, so this container's cards are numbered from 0; Generate
        // advances it by one per spawned card.
        ID = 0;

        // The Conditional attribute removes this call when UNITY_EDITOR is not defined, so json
        // stays null in those builds.
        GenerateJson(ref json);
    }

    /// <summary>
    /// 生成活动配置数据(策划专用)
    /// </summary>
    /// <param name="json"></param>
    [Conditional("UNITY_EDITOR")]
    private static void GenerateJson(ref string json)
    {
        HuoDongData data = new HuoDongData();

        data.cosums = new CosumActivity[] {
            new CosumActivity{imgID=1302,cosumID = 7},
        };

        data.jumps = new JumpActivity[] { 
            new JumpActivity{imgID=1301,uiName = "CarShop"},
            new JumpActivity{imgID=1301,uiName = "UILogin"},
        };

        json = JsonManager.ObjectToString(data);
        print(json);
    }

    /// <summary>
    /// 加载活动数据，填充面板
    /// </summary>
    void OnEnable()
    {
        if (!isCached)
        {
            isCached = true;

            GameObject card = scroll.wrap.gameObject;
            data = JsonManager.StringToObject<HuoDongData>(Config.HuoDongJason);
            for (int i = 0; i < data.cosums.Length; i++)
            {
                int id = data.cosums[i].cosumID;
                bool isNeed = UIStore.CheckPresent(id);
                if (!isNeed)
                {
                    // A removed entry stays in the array as null so the indices keep their places;
                    // Generate and Deal both skip nulls.
                    data.cosums[i] = null;
                }
            }

            Generate(data.cosums, card);
            Generate(data.jumps, card);

            scroll.wrap.SortBasedOnScrollMovement();
        }

        // The subscription is made on every enable and undone in OnDisable, so at most one Deal
        // handler is attached at a time.
        UISellHub.Store.dealSuccess += Deal;
    }

    void Generate(ActivityBase[] acts, GameObject parent)
    {
        for (int i = 0; i < acts.Length; i++)
        {
            ActivityBase act = acts[i];
            if (act == null)
            {
                continue;
            }

            GameObject go = NGUITools.AddChild(parent, prefab);
            act.Init(ID, go);
            ID += 1;
        }
    }

    void OnDisable()
    {
        UISellHub.Store.dealSuccess -= Deal;
    }

    /// <summary>
    /// 商店购买成功回调
    /// </summary>
    void Deal(bool isSuccess, int id, int way)
    {
        if (way == 2)
        {
            CosumActivity[] cosums = data.cosums;
            int cosumID;
            for (int i = 0; i < cosums.Length; i++)
            {
                if (cosums[i] == null)
                {
                    continue;
                }

                cosumID = cosums[i].cosumID;
                if (cosumID == id)
                {
                    bool isNeed = UIStore.CheckPresent(cosumID);
                    if (isNeed)
                    {
                        scroll.Delete(cosums[i]);
                        cosums[i] = null;
                    }
                }
            }
        }
    }

}
