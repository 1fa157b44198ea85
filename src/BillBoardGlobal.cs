/*
 * Keeps leaderboard and friend state for the client in one lazily created shared instance: the
 * assist-run record, de-duplicated lists of friend ids to add and to invite, and helpers that
 * build rank query parameters and JSON request bodies. Rank methods turn a type code into a
 * page/count/type parameter list through Init_get_param, and friend methods serialize the
 * collected ids. SaveMyScore compares a new score with the saved best, updates the local save and
 * fires unlimited-section stage events. Until SetAssiRunInfo is called, the assist percent reads
 * as zero.
 */
using System.Collections.Generic;
using UnityEngine;

public class BillBoardGlobal {

    private static BillBoardGlobal instance;

    /// <summary>
    /// Ids queued by Add_addFriend_id; each id appears at most once because of the Contains check
    /// before adding.
    /// </summary>
    private List<long> addFriendList = new List<long>();
    /// <summary>
    /// Bids queued by AddInviteFriendList, kept unique the same way as the add-friend list.
    /// </summary>
    private List<long> inviteFriendList = new List<long>();

    public static bool HasUpdateUnLimitRank = false;
    public static bool HasUpdateFriendRank = false;

    private AssistRun assistRun;

    public BillBoardGlobal() {

    }
    /// <summary>
    /// Creates the instance on the first call and returns that same object afterwards; the
    /// constructor is public, so other instances can still be made with new.
    /// </summary>
    public static BillBoardGlobal GetInstance() {
        if (instance == null)
        {
            instance = new BillBoardGlobal();
            
        }
        return instance;
    }

    public AssistRun GetAssiRunInfo() {
        return assistRun;
    }

  /// <summary>
  /// Returns 0 when no assist run has been set, so callers need no null check.
  /// </summary>
  public float GetAssistPercent()
    {
        if (assistRun == null)
        {
            return 0.0f;
        }

        return assistRun.assistPercent;
    }

  public void SetAssiRunInfo(AssistRun run) {
      assistRun = run;
    }

    #region 获取全球排行榜

    /// <summary>
    /// World rank uses type 1 by default, while the friend and unlimited variants default to type
    /// 2; the byte becomes the "type" query value.
    /// </summary>
    public void NetGetWorldRank(HttpResponceDelegate callBack, byte type = 1) {
        List<Dictionary<string, string>> list = Init_get_param(type);
    }

    #endregion

    #region 获取好友排行榜

    public void Net_get_friend_rank(HttpResponceDelegate callBack, byte type = 2) {
        List<Dictionary<string, string>> list = Init_get_param(type);
    }

    #endregion

    #region 获取无上限排行榜
    public void NetGetUnlimitRank(HttpResponceDelegate callBack, byte type = 2)
    {
        List<Dictionary<string, string>> list = Init_get_param(type);
    }
   
    #endregion
    #region 绑定爱拍号

    public void Net_bind_bid(HttpResponceDelegate callBack) {
        NetDataSave tSave = Save.GetNetData();
        Bind_post_request request = new Bind_post_request();
        // The bid comes from the locally saved network data, not from a parameter.
        request.bid = tSave.Get_EvnoNia_bid();
        string json = JsonManager.ObjectToString(request);
    }

    #endregion

    #region 上传加好友列表

    /// <summary>
    /// Contains is a linear scan, so each add costs O(n) in the list length; a duplicate id is
    /// ignored without any log.
    /// </summary>
    public void Add_addFriend_id(long id) {
        if (!addFriendList.Contains(id))
        {
            addFriendList.Add(id);
        }
    }

    #endregion

    #region 邀请好友
    public void NetInviteFriend() {
        Invite_friend_post_request request = new Invite_friend_post_request();
        string json = JsonManager.ObjectToString(request);
    }
    #endregion

    #region 加好友

    public void Net_add_friend() {
        Add_friend_post_request request = new Add_friend_post_request();
        // An empty list skips serialization and only logs. The ids are copied into the request
        // array and the list is not cleared here, so queued ids remain for later calls.
        if (addFriendList.Count > 0)
        {
            request.uid = addFriendList.ToArray();
            string json = JsonManager.ObjectToString(request);
        }
        else {
            Debug.Log("加好友列表数量为0，不发生");
        }
    }


    public void ConfirmAddFriend(HttpResponceDelegate call,int friendId)
    {
        Confirm_friend_request tConfirm=new Confirm_friend_request();
        tConfirm.uid = friendId;
        string json = JsonManager.ObjectToString(tConfirm);
    }

    #endregion
    #region 邀请列表
    public void AddInviteFriendList(long bid) {
        if (!inviteFriendList.Contains(bid))
        {
            inviteFriendList.Add(bid);
        }
    }
    #endregion


    #region 私有方法
    /// <summary>
    /// Returns three single-entry dictionaries in a fixed order. HttpUtility.InitParam joins them
    /// with "&amp;", so type 1 becomes "?page=1&amp;count=50&amp;type=1". Page and count are fixed
    /// at 1 and 50.
    /// </summary>
    public static List<Dictionary<string,string>> Init_get_param(byte type) {
        List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();
        Dictionary<string, string> paramObj = new Dictionary<string, string>();
        Dictionary<string, string> count = new Dictionary<string, string>();
        Dictionary<string, string> paramType = new Dictionary<string, string>();
        paramObj.Add("page", "1");
        count.Add("count", "50");
        paramType.Add("type", type.ToString());
        list.Add(paramObj);
        list.Add(count);
        list.Add(paramType);
        return list;
    }
    private void Add_friend_callBack(httpReponceCode code, string obj) {

        if (code == httpReponceCode.success)
        {
            Debug.Log("上传加好友id成功");
        }
        else
        {
            Debug.Log("上传加好友id失败");
        }
    }
    private void InviteFriendCallack(httpReponceCode code, string obj)
    {

        if (code == httpReponceCode.success)
        {
            Debug.Log("上传邀请好友列表成功");
        }
        else
        {
            Debug.Log("上传邀请好友列表失败");
        }
    }
    #endregion

    #region 上传个人最高分数

    /// <summary>
    /// Only a strictly higher score replaces the saved best; an equal or lower score re-saves the
    /// old best together with the current player status. Example: with a saved best of 1200 and a
    /// new score of 1500, if 1200 maps to stage 2 and 1500 to stage 3, the record becomes 1500 and
    /// the stage 3 event fires. With a score of 1200, the else branch runs.
    /// </summary>
    public static void SaveMyScore(int score, HttpResponceDelegate callBack) {
        NetDataSave tSave = Save.GetNetData();
        Debug.Log("updateScore"+score);
        ScorePostRequest myScoreInfo = tSave.GetMyScoreInfo();
        if (score > myScoreInfo.score)
        {
            ScorePostRequest request = new ScorePostRequest();
            request.score = score;
            NetSave curStatus = PlayerInfo.GetCurStatus();
            string json = JsonManager.ObjectToString(curStatus);
            request.info = json;
            tSave.SaveMyScoreInfo(request);
            // Keeps the unlimited-rank save's own score in step with the new record.
            Save.GetUnlimitRankSave().myUnlimitRankInfo.score = score;

            // Both stages come from the same mapping; the event fires only when the new score
            // crosses into a higher stage, not on every improvement.
            int stage = Main.GetScoreStageInUnlimitSection(score);
            int lastStage = Main.GetScoreStageInUnlimitSection(myScoreInfo.score);
            if (lastStage < stage)
            {
                Main.TriggerEventByStageInUnlimitSection(stage);
            }
        }
        else
        {
            Debug.Log("分数比历史记录,上传上次最高分数");
            ScorePostRequest request = new ScorePostRequest();
            request.score = tSave.GetMyScoreInfo().score;
            NetSave curStatus = PlayerInfo.GetCurStatus();
            string json = JsonManager.ObjectToString(curStatus);
            request.info = json;
            tSave.SaveMyScoreInfo(request);
        }
        // Persists the result of both branches, so the status info in the saved request is
        // refreshed even without a new record.
        Save.SaveData();
    }

    #endregion

}

/// <summary>
/// Holds an assist-run result: the overtake percentage and the player's status snapshot.
/// </summary>
public class AssistRun {
    // 成绩的超越率
    public float assistPercent;
    // 玩家信息
    public NetSave playerInfo;
        
    }
