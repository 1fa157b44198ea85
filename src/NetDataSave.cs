using System;
using System.Collections.Generic;

/// <summary>
/// The player's network data, kept in the save (Save.cs writes it as JSON under "NetDataSave"):
/// the player id and machine id, the Aipai binding, mail, the rank lists the server sent last and
/// the player's own best score and rank.
/// </summary>
public class NetDataSave : SaveBase
{
    public long myId;
    public string machineIdentifier;
    // 爱拍绑定
    public int bId;
    public bool isBind;

    public List<MailGetResponce> mailList = new List<MailGetResponce>();
    // 已读或已领取, 还没有告诉服务器的邮件
    public List<MailPostRequest> readMailList = new List<MailPostRequest>();

    public ScorePostRequest myScoreInfo = new ScorePostRequest();
    public RankGetResponce myRankInfo = new RankGetResponce();

    public List<RankGetResponce> worldRank = new List<RankGetResponce>();
    public int worldRankTs;
    public List<RankGetResponce> friendRank = new List<RankGetResponce>();
    public int friendRankTs;
    public List<RankGetResponce> unLimitRank = new List<RankGetResponce>();
    // 每个好友被邀请助跑的次数, 与 friendRank 一一对应
    public List<int> unLimit_assisRunCount = new List<int>();
    // 已邀请过的爱拍好友
    public List<int> inviteBidList = new List<int>();

    /// <summary>
    /// True while the time stamp (seconds, local time as ContestSave stamps it) lies within the
    /// last day, so the daily data it marks is still current.
    /// </summary>
    public static bool Check_Rank_update(double pTs)
    {
        double now = HttpUtility.GetTimeStamp(DateTime.Now);
        return now >= pTs && now - pTs < 24 * 60 * 60;
    }

    public long GetMyId()
    {
        return myId;
    }

    public void SetMyId(long pId)
    {
        myId = pId;
    }

    public string GetMachineIdentifier()
    {
        return machineIdentifier;
    }

    public void SetMachineIdentifier(string pMachine)
    {
        machineIdentifier = pMachine;
    }

    public int Get_EvnoNia_bid()
    {
        return bId;
    }

    #region 邮件
    /// <summary>
    /// The mails not yet read or collected.
    /// </summary>
    public List<MailGetResponce> Get_mail_list()
    {
        return mailList.FindAll(mail => mail.status == 0);
    }

    public List<MailGetResponce> GetMailListWithoutAddFriend()
    {
        return mailList.FindAll(mail => mail.tp == 0);
    }

    /// <summary>
    /// Mails already held (same id) are not added again.
    /// </summary>
    public void Add_mail_list(List<MailGetResponce> pMailList)
    {
        if (pMailList == null)
        {
            return;
        }
        foreach (MailGetResponce mail in pMailList)
        {
            if (!mailList.Exists(m => m.id == mail.id))
            {
                mailList.Add(mail);
            }
        }
    }

    /// <summary>
    /// Marks the mail handled (a system mail collected, a friend request read) and keeps the change
    /// for the server.
    /// </summary>
    public void Change_mail_status(int pMailId)
    {
        MailGetResponce mail = mailList.Find(m => m.id == pMailId);
        if (mail == null || mail.status != 0)
        {
            return;
        }
        mail.status = 1;
        MailPostRequest request = new MailPostRequest();
        request.mid = pMailId;
        request.status = mail.tp == 0 ? 1 : 0;
        readMailList.Add(request);
    }

    public List<MailPostRequest> Get_send_readed_mail()
    {
        return readMailList;
    }

    public void Clear_read_mail()
    {
        readMailList.Clear();
    }
    #endregion

    #region 分数与排行
    public ScorePostRequest GetMyScoreInfo()
    {
        return myScoreInfo;
    }

    public void SaveMyScoreInfo(ScorePostRequest pScoreInfo)
    {
        myScoreInfo = pScoreInfo;
    }

    public int GetHighScore()
    {
        return myScoreInfo.score;
    }

    public RankGetResponce GetMyRankInfo()
    {
        return myRankInfo;
    }

    public void SetMyRankInfo(RankGetResponce pRankInfo)
    {
        if (pRankInfo != null)
        {
            myRankInfo = pRankInfo;
        }
    }

    /// <summary>
    /// A page of the world rank: rows of players already listed replace the old ones.
    /// </summary>
    public void AddWorldRank(List<RankGetResponce> pRankList)
    {
        foreach (RankGetResponce rank in pRankList)
        {
            worldRank.RemoveAll(r => r.uid == rank.uid);
            worldRank.Add(rank);
        }
    }

    public List<RankGetResponce> GetWorldRank()
    {
        return worldRank;
    }

    public void Set_worldrank_ts(int pTs)
    {
        worldRankTs = pTs;
    }

    /// <summary>
    /// Replaces the friend rank; each friend keeps the assist count he had.
    /// </summary>
    public void Set_friend_rank(List<RankGetResponce> pRankList)
    {
        List<int> counts = new List<int>();
        foreach (RankGetResponce rank in pRankList)
        {
            int oldIndex = friendRank.FindIndex(r => r.uid == rank.uid);
            counts.Add(oldIndex >= 0 && oldIndex < unLimit_assisRunCount.Count ? unLimit_assisRunCount[oldIndex] : 0);
        }
        friendRank = pRankList;
        unLimit_assisRunCount = counts;
    }

    public List<RankGetResponce> Get_friendrank()
    {
        return friendRank;
    }

    public void Set_friend_rank_ts(int pTs)
    {
        friendRankTs = pTs;
    }

    /// <summary>
    /// The friend's place in the friend rank (and in unLimit_assisRunCount), -1 if not there.
    /// </summary>
    public int Get_friendRank_index(int pUid)
    {
        return friendRank.FindIndex(r => r.uid == pUid);
    }

    public void Add_unlimit_assits_count(int pUid)
    {
        int index = Get_friendRank_index(pUid);
        if (index >= 0)
        {
            unLimit_assisRunCount[index]++;
        }
    }

    /// <summary>
    /// True if the friend was invited before; the first call for a bid records it and gives false.
    /// </summary>
    public bool CheckInviteBid(int pBid)
    {
        if (inviteBidList.Contains(pBid))
        {
            return true;
        }
        inviteBidList.Add(pBid);
        return false;
    }

    public List<RankGetResponce> GetUnLimitRank()
    {
        return unLimitRank;
    }

    /// <summary>
    /// The endless rank with the player's own best score in its place, ranks renumbered.
    /// </summary>
    public List<RankGetResponce> GetUnLimitRankIncludeSelf()
    {
        List<RankGetResponce> list = unLimitRank.FindAll(r => r.uid != myId);
        RankGetResponce self = new RankGetResponce();
        self.uid = myId;
        self.uname = Save.GetPlayerData().name;
        self.score = GetHighScore();
        self.info = myScoreInfo.info;
        list.Add(self);
        RankGetResponce.SortByScore(list);
        return list;
    }
    #endregion
}
