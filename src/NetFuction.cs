/*
 * Declares the data classes that are serialized to JSON and parsed from it for the game's HTTP
 * calls: request and response bodies for registration, login, score, reward, rank, notice, mail,
 * friend, contest, video and name updates. Responses arrive in a Message<T> envelope holding an
 * error code and the typed data. RankGetResponce can also fill itself from race opponent data, and
 * it sorts lists by zhanli or by score, renumbering ranks after a score sort. EnemyGetRequest
 * copies opponent values from race or unlimited-mode data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

class CommonMsg
{
    public int err;
}

/// <summary>
/// Generic envelope: err carries the server's error code and data the payload, as read by the mail
/// and reward handlers.
/// </summary>
class Message<T>
{
    public int err;
    public T data;
}

class RegisterPostRequest
{
    public string uname;
    public string ts;
    public string sign;
    public string name;
    public byte sex;
    public string icon;
}

class RegisterPostResponce
{
    public int id;
    public string uuid;
    public string name;
    public byte sex;
    public string icon;
    public string create;
  
}

public class LoginPostRequest
{
    public string uname;
    public string ts;
    public string sign;
    public bool auto;
    public string name;
    public byte sex;
    public int icon;

}

public class LoginPostResponce
{
    public string token;

    public int id;
}


#region Score
public class ScoreGetResponce
{ 
    public int uid;
    public int score;
}

public class ScorePostRequest
{
    public int score;
    public string info;
}


#endregion


#region Reward
public class RewardGetMsg
{
    public int err;
    // 总体数据 true则为每日登录奖励
    public RewardGetResponce data;

}

public class RewardGetResponce
{
    public int uid;
    public int lottery;
    public int day;
    public bool get;
    
    public string lastQuit;

    /// <summary>
    /// Defaults used before any server data arrives: uid 0, lottery 7, day 1 and get true.
    /// </summary>
    public RewardGetResponce() {
        uid = 0;
        lottery = 7;
        day = 1;
        get = true;
    }  
}

public class RewardPostRequest
{ 
    //上传哪种方式的数据类型
    public string cat;
    public int day;
    public int count;
}
#endregion
#region Rank
public class RankGetResponce
{
    //bid
    public int bid;
    //uid
    public long uid;
    //用户名
    public string uname;
    //排名
    public int rank;
    //性别
    public int sex;
    //头像
    public string icon;
    //分数
    public int score;
    //用户的最高性能信息存储
    public string info;

    public bool isFriend;

    public bool isPlay;

    public bool isAaiPai;

    public int zhanli;

    public string vedioUrl;

    public string Field;

    public string title;

    public float value;

    public string unit;

    public string url;

    public int carId;

    /// <summary>
    /// With change true, the shown name is the local player's saved name instead of the opponent's.
    /// Score and carId always come from the opponent data, and rank always comes from tRank.
    /// </summary>
    public void Init(EnemyGetRequest tRaceData,int tRank,bool change=false)
    {
        if (change)
        {
            uname = Save.GetPlayerData().name;
        }
        else
        {
            uname = tRaceData.racerName;
        }
        score = tRaceData.score;
        rank = tRank;
        carId = tRaceData.carId;

    }


    /// <summary>
    /// Bubble sort into descending zhanli order, in place. It swaps only on a strictly smaller
    /// value, so equal entries keep their order, and lists of 0 or 1 items are left unchanged.
    /// Ranks are not renumbered here.
    /// </summary>
    public static void SortByZhanli(List<RankGetResponce> datas)
    {
        for (int i = 0; i < datas.Count - 1; i++)
        {
            for (int j = 0; j < (datas.Count - 1 - i); j++)
            {
                RankGetResponce tRank = datas[j];
                RankGetResponce tNextRank = datas[j + 1];
                if (tRank.zhanli < tNextRank.zhanli)
                {
                    RankGetResponce temp = datas[j];
                    datas[j] = datas[j + 1];
                    datas[j + 1] = temp;
                }
            }
        }
    }

    /// <summary>
    /// Uses the same descending, order-keeping bubble sort by score, then sets ranks 1 to n by
    /// position. Example: scores 300, 900, 500 become 900, 500, 300 with ranks 1, 2, 3. Ties get
    /// consecutive ranks, not shared ones.
    /// </summary>
    public static void SortByScore(List<RankGetResponce> datas)
    {
        for (int i = 0; i < datas.Count - 1; i++)
        {
            for (int j = 0; j < (datas.Count - 1 - i); j++)
            {
                RankGetResponce tRank = datas[j];
                RankGetResponce tNextRank = datas[j + 1];
                if (tRank.score < tNextRank.score)
                {
                    RankGetResponce temp = datas[j];
                    datas[j] = datas[j + 1];
                    datas[j + 1] = temp;
                }
            }
        }

        for (int i = 0; i < datas.Count; i++)
        {
            datas[i].rank = i+1;
        }
    }
}
#endregion

#region Notice
/// <summary>
/// [Serializable] lets Unity's serializer handle these classes. Here content is a parsed list of
/// text fragments, while NoticeGetResponceRaw holds it as one string.
/// </summary>
[Serializable]
public class NoticeGetResponce
{
    public int id;
    public int type;
    public string title;
    public List<ContentData> content;
    public string picture;
    public string url;
    public byte status;

}
[Serializable]
public class NoticeGetResponceRaw
{
    public int id;
    public string title;
    public int type;
    public string content;
    public string picture;
    public string url;
}
[Serializable]
public class ContentData
{
    public string str;
    public string url;
    public string color;
}

public class NoticePostRequest
{
    // 公告ID
    public int mid;
    // 操作类型 0修改，1删除
    public int status;
   //0为未读，1已读，2废除
}

public class Send_noticePostRequest {
    public int uid;
    public int tp;
    public string content;
    public int coins;
    public int[] items;
}

public class Notice_item {
    public Notice_item() { }
}

#endregion

#region Mail
public class MailGetResponce
{
    //发送者名称
    public string fname;
    //发送人ID
    public int fuid;
    //邮件ID
    public int id;
    //附带物品
    public Dictionary<string,int> items;
    //邮件的状态
    public byte status;
    //邮件的信息
    public string text;
    //时间
    public string time;
    //邮件类型
    public int tp;
    //漂流世界队伍ID
    public int uid;

    public int icon;
}

public class Mail_item {
    public Mail_item() { }

}

public class MailPostRequest
{
    public int mid;

    //操作类型0邮件已读，1领取邮件
    public int status;

}

public class Send_mailPostRequest {
    public int uid;
    public int tp;
    public string content;
    public int coins;
    public int[] items;
}

#endregion

#region Billboard&Ailplay
public class Bind_post_request{
    
    public int bid;

    
}
public class Confirm_friend_request{
    public int uid;
}
public class Invite_friend_post_request{
    public int[] bid;
}
public class Add_friend_post_request{
    public long[] uid;
}
#endregion

#region 对手数据
/// <summary>
/// Holds ACC, MS, CarID, RacerName and Score, taken from race data, from unlimited-mode opponent
/// data or from explicit values; RankGetResponce.Init reads name, score and car from it.
/// </summary>
public class EnemyGetRequest
{ 
   public  int acc;

   public int ms;
   
   public int carId;
   
   public string racerName;
    
   public int score;

   public void Init(RaceEnemyData tRacerData)
   {
       acc = tRacerData.ACC;
       ms = tRacerData.MS;
       carId = tRacerData.CarID;
       racerName = tRacerData.RacerName;
       score = tRacerData.Score;
   }

   public void Init(UnlimitEnemyData tRacerData)
   {
       acc = tRacerData.ACC;
       ms = tRacerData.MS;
       carId = tRacerData.CarID;
       racerName = tRacerData.RacerName;
       score = tRacerData.Score; 
   }

   public void Init(int tacc ,int tms,int tcarId,string tracerName,int tscore)
    { 
       acc = tacc;
        ms = tms;
        carId = tcarId;
        score = tscore;
        racerName = tracerName;
       score = tscore;
    }
}
#endregion

#region 极速竞速
public class  UploadContestScorePostRequest {
    public bool win;
    public int time;
    public int ticket;
    public string info;
}

public class UploadContestScorePostResponse {
    public int score;
    public int gold;
    public int honor;
    public int rank;
}
#endregion

#region 视频数据
public class UploadVideoPostResponse {
    public int gkId;
    public string field;
    public string title;
    public float value;
    public string unit;
    public string url;

   
}
#endregion

#region 原web项目修改个人信息
public class UploadNamePostRequest {
    public string name;
}
public class UploadNamePostResponse {
    public string name;
}
#endregion
