/*
 * Holds the login reward state in an eagerly created singleton and builds reward post bodies,
 * where the cat field tells whether a login day or a lottery count is being reported. The response
 * handler parses the reward envelope into loginReward on success and sets it to null on failure,
 * so readers must handle null.
 */
using UnityEngine;

public class LoginRewardGlobal
{
    public const byte Reward = 0;
    public const byte Lottery = 1;

    private LoginRewardGlobal() { }

    public static readonly LoginRewardGlobal instance = new LoginRewardGlobal();

    public RewardGetResponce loginReward { get; set; }
    public HttpResponceDelegate postedReward;

    public void Net_get_loginReward()
    {
        Debug.Log("请求登录奖励");
    }

    public void Post_reward_data(int day, HttpResponceDelegate callBack)
    {
        RewardPostRequest request = new RewardPostRequest();
        request.cat = "login";
        request.day = day;
        string json = JsonManager.ObjectToString(request);
    }

    public void PostLotteryCount(int count, HttpResponceDelegate callBack) {
        RewardPostRequest request = new RewardPostRequest();
        request.cat = "lottery";
        request.count = count;
        string json = JsonManager.ObjectToString(request);
    }

    private void Post_reward_call_back(httpReponceCode code, string obj) {
        if (code == httpReponceCode.success)
        {
            Message<RewardGetResponce> tRewardGetData = JsonManager.StringToObject<Message<RewardGetResponce>>(obj);
            loginReward = tRewardGetData.data;
            Debug.Log("获取奖励信息成功");

        }
        else {
            Debug.Log("获取登录奖励信息失败");
            loginReward = null;
        }
    }
}
