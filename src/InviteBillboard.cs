/*
 * Invite board listing friends' unlimited-mode ranking for assist runs. Enabling it loads rows
 * from the saved NetDataSave, including the player's own entry, and replaces the list; disabling
 * it sends the gathered invites through NetInviteFriend. BeginRequest is overridden as empty, so
 * the base paging never fetches. Net_get_UnlimitRank and its callback reload from the network and
 * then refill from the save, switching the loading view and scroll panel around the request. Each
 * visible bar gets its InviteBoardData through its InviteBar.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;

public class InviteBillboard : FriendWorldBillboard
{

    void Start()
    {
        
    }



    /// <summary>
    /// Empty override: netPage is not updated and no request is sent.
    /// </summary>
    protected override void BeginRequest(int page)
    {
    }

    void On_login_event(GameObject go)
    {
        UnityEngine.Debug.Log("无尽排行榜登录");
        SDKManager.Login();
    }
    protected override void OnEnable()
    {
        On_enable();
    }

    void OnDisable()
    {
        BillBoardGlobal.GetInstance().NetInviteFriend();
    }
    public void On_enable()
    {
        UnlimitMaxPointRank();
    }
    void AddUnlimitRankData()
    {
        scrollPanel.gameObject.SetActive(true);


        NetDataSave save = Save.GetNetData();

        Add(save.GetUnLimitRank().ToArray(), true);

    }
    void Net_get_UnlimitRank()
    {

        loading.SetActive(true);
        billboardBtn.HideBtn();
        scrollPanel.gameObject.SetActive(false);
        // Shows the loading view and hides the list and board button; Unlimit_rank_callback
        // restores the views on success and on failure.
        BillBoardGlobal.GetInstance().NetGetUnlimitRank(Unlimit_rank_callback, 2);

    }
    public void UnlimitMaxPointRank()
    {
        loading.gameObject.SetActive(false);
        scrollPanel.gameObject.SetActive(true);


        NetDataSave save = Save.GetNetData();
        // Unlike the network callback, this list includes the player's own entry.
        List <RankGetResponce> data = save.GetUnLimitRankIncludeSelf();


        Add(data.ToArray(), true);
    }
    void Unlimit_rank_callback(httpReponceCode code, string obj)
    {
        // On failure the current rows stay as they were; only the views are restored.
        if (code == httpReponceCode.success)
        {
            UnityEngine.Debug.Log("好友助跑排行榜数据刷新成功");

            loading.gameObject.SetActive(false);
            scrollPanel.gameObject.SetActive(true);

            NetDataSave save = Save.GetNetData();
            List <RankGetResponce> data = save.GetUnLimitRank();


            Add(data.ToArray(), true);
        }
        else
        {
            loading.gameObject.SetActive(false);
            scrollPanel.gameObject.SetActive(true);
            UnityEngine.Debug.Log("好友助跑排行榜数据刷新失败");
        }
    }

    void Update()
    {
        // Polls a login flag each frame; setting it back to 0 first makes BindAccount run once per
        // completed login.
        if (HttpUtility.Login_state == 1)
        {
            HttpUtility.Login_state = 0;
            BindAccount();
        }
    }


    protected override void manager_setContent(GameObject barObj, EndlessData data)
    {
        // Bars given any other data type are left unfilled.
        InviteBoardData idata = data as InviteBoardData;
        if (idata != null)
        {
            InviteBar bar = barObj.GetComponent<InviteBar>();
            bar.Load(data.no, idata);
        }
    }


    static int id;
    /// <summary>
    /// Each read increments the static counter, so IDs run 1, 2, 3 and so on across all instances.
    /// </summary>
    static string getID
    {
        get { id++; return id.ToString(); }
    }
    /// <summary>
    /// Builds one page of OnePage generated rows, each with a new ID and a random NetSave
    /// serialized into info, with its score and zhanli copied out.
    /// </summary>
    RankGetResponce[] GeneratePageData()
    {
        RankGetResponce[] result = new RankGetResponce[BoardGlobal.OnePage];
        for (int i = 0; i < BoardGlobal.OnePage; ++i)
        {
            var row = new RankGetResponce();
            row.uid = int.Parse(getID);
            var save = GetRandPlayerData();
            row.info = JsonManager.ObjectToString(save);
            row.isFriend = false;
            row.isPlay = true;
            row.score = save.topScore;
            row.zhanli = save.ZhanLi;
            result[i] = row;
        }
        return result;
    }


    NetSave GetRandPlayerData()
    {
        NetSave d = new NetSave();
        Car car = null;
        GetRandRow(CsvTable<Car>.GetTable(), ref car);
        // If no car is picked, the NetSave keeps its defaults and topScore stays unset.
        if (car != null)
        {
            d.car.id = car.ID;
            d.racerName = "Racer";
            d.topScore = UnityEngine.Random.Range(1, 10000);
            d.ZhanLi = UnityEngine.Random.Range(1, 10000);
        }
        return d;
    }
    static void GetRandRow<T>(Dictionary<int, T> table, ref T row) where T : CsvRow
    {
        int max  = table.Count;
        // Unity's int Random.Range excludes the upper bound. With 5 entries, rand is 1 to 4, and
        // the entry at that position in dictionary order is taken.
        int rand = UnityEngine.Random.Range(1,max);
        int cur = 0;
        row = null;
        foreach(var v in table)
        {
            cur++;
            if(cur == rand)
            {
                row = v.Value;
                break;
            }
        }
    }


    /// <summary>
    /// Calls to this method are removed from builds without the UNITY_EDITOR symbol.
    /// </summary>
    [Conditional("UNITY_EDITOR")]
    static void CopyFolder(string from, string to)
    {
        if (!Directory.Exists(to))
        {
            Directory.CreateDirectory(to);
        }

        // 子文件夹
        foreach (string sub in Directory.GetDirectories(from))
        {

        }

        // 文件
        foreach (string file in Directory.GetFiles(from))
        {
            // The destination is joined by plain concatenation, so to must end with a separator;
            // existing files are overwritten.
            File.Copy(file, to + Path.GetFileName(file), true);
        }
    }

    protected override void Add(RankGetResponce[] datas, bool isReplace)
    {
        // Rows are built as InviteBoardData, the type manager_setContent looks for.
        BillboardBase.Add<InviteBoardData>(manager, datas, isReplace);
    }
}
