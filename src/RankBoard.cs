/// <summary>
/// 排行榜数据，与赛车相关的
/// </summary>
public class ContestBoardData : BoardDataBase
{
    public int contestScore;
    public int rank;
    /// <summary>
    /// Both overloads copy rank and score from the server response after the base fill.
    /// </summary>
    public override void Fill(RankGetResponce net, NetSave save)
    {
        base.Fill(net, save);
        this.rank = net.rank;
        this.contestScore = net.score;
    }
    public override void Fill(RankGetResponce net)
    {
        base.Fill(net);
        this.rank = net.rank;
        this.contestScore = net.score;
    }
}
public class WorldBoardData : BoardDataBase
{
    public int topScore;
    public string videoUrl;
    public bool isEvnoNia;
    /// <summary>
    /// The flag comes from the server response, while the video link and top score come from the
    /// saved record.
    /// </summary>
    public override void Fill(RankGetResponce net, NetSave save)
    {
        base.Fill(net, save);
        this.isEvnoNia = net.isAaiPai;
        this.videoUrl = save.videoUrl;
        this.topScore = save.topScore;
    }
}
