/*
 * Ranking and invite row records filled from a RankGetResponce and an optional NetSave. The
 * two-argument Fill keys the row by uid, copies the car, name and head from the save, and looks up
 * the head's image name in CsvTable<Img>. The one-argument Fill uses only the response and keys
 * the row by uname. Subclasses call the base Fill and then copy their own response fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoardDataBase : EndlessData
{
    public int carID;
    public string racerName;
    public int headID;
    public string head_name;

    public int modeScore;//模式分数

    public virtual void Fill(RankGetResponce net, NetSave save)
    {
        // no becomes the uid text, which EndlessManagerBase uses to match rows that already exist.
        this.no = net.uid.ToString();
        if (save != null)
        {
            this.carID = save.car.id;
            this.racerName = save.racerName;
            this.headID = save.headID;
            int id = save.headID; ;
            // head_name keeps its previous value when no Img row exists for the id.
            var img = CsvTable<Img>.GetRow(id);
            if (img != null)
                head_name = img.Name;
        }
    }

    public virtual void Fill(RankGetResponce net)
    {
        this.no = net.uname;
        this.carID = net.carId;
        this.racerName = net.uname;
    }
}

public class InviteBoardData : BoardDataBase
{
    public int zhanLi;
    public bool isFriend;
    public NetSave playerInfo;
    public bool isPlay;
    public int friendBid;

    public override void Fill(RankGetResponce net, NetSave data)
    {
        base.Fill(net, data);
        this.isFriend = net.isFriend;
        // When the save is null, zhanLi and playerInfo keep their previous values.
        if (data != null)
        {
            this.zhanLi = data.ZhanLi;
            this.playerInfo = data;
        }
        this.isPlay = net.isPlay;
        this.friendBid = net.bid;
    }
    public float GetAssistRunPercent()
    {

        // Always 5%, whatever the instance holds.
        return 0.05f;
    }
}
public class FriendWorldBoardData : BoardDataBase
{
    public int topScore;
    public bool isFriend;
    public int rank;
    public bool isPlayGame;
    public long id;
    public string vedioUrl;
    public override void Fill(RankGetResponce net, NetSave save)
    {
        base.Fill(net, save);
        this.isPlayGame = net.isPlay;
        this.topScore = net.score;
        this.isFriend = net.isFriend;
        this.rank = net.rank;
        this.id = net.uid;
        this.vedioUrl = net.vedioUrl;
    }
}
