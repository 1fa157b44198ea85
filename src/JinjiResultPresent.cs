/*
 * Presents the arena result. Play uploads the win flag, the truncated race time and the serialized
 * player status. The upload callback credits the returned honour coins and gold to the pack, adds
 * them to the reward's prop dictionary and opens the settlement screen with that reward. info is
 * kept in a field because the callback runs after Play returns.
 */
using UnityEngine;
public class JinjiResultPresent : ResultPresentBase{

    JinJiSettle settle;
    RewardInfo info;
    public override void Play(RewardInfo info)
    {
        this.info = info;
        bool IsWin = info.RewardLevel != GKRewardLevel.notPass;
        //success--完成，fail--未完成
        //level--1~N 竞技场分段等级
        //seconds--通关时间 秒
        //state--G数据序列化

        float usedTime = UIManager.GetUI<UIGame>(true).past;
        NetSave status = PlayerInfo.GetCurStatus();
        string state = JsonManager.ObjectToString(status);
        //上传成绩
        ContestGlobal.Instance.UploadContestScore(IsWin, (int)usedTime, state, UploadFinished);
    }

    private void UploadFinished(UploadContestScorePostResponse reward)
    {
        PackData packData = Save.GetPackData();
        packData.Earn(MoneyType.honorCoin, reward.honor);
        Main.GainCurrentAndCoin("上传竞技结果获得奖励", MoneyType.honorCoin, reward.honor);
        packData.Earn(MoneyType.Coin, reward.gold);
        Main.GainCurrentAndCoin("上传竞技结果获得奖励", MoneyType.Coin, reward.gold);
        AddProp(1002004, reward.honor);
        AddProp(1002000, reward.gold);
        ShowSettle();
    }
    /// <summary>
    /// Adds count to the entry for id, starting a missing entry at 0: count 30 on an absent id
    /// gives 30.
    /// </summary>
    private void AddProp(int id, int count)
    {
        if (!info.PropDict.ContainsKey(id))
            info.PropDict.Add(id, 0);
        info.PropDict[id] += count;
    }

    private void ShowSettle()
    {
        settle = UIManager.GetUI<JinJiSettle>(true);
        settle.Own(ref info);
		settle.btns.SetActive(true);
        settle.OnPopIn(-100000);
    }

    public override void Finish()
    {
        settle.OnPopOut();
    }
}
