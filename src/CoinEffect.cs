/*
 * Handles a coin pickup. It increases one of the coin-type counters by model id, adds the coin's
 * value to the wallet, updates the game UI, records the pickup, recycles the coin, and then logs
 * the coin and shows the coin grab effect.
 */
using UnityEngine;

/// <summary>
/// 金币
/// </summary>
public class CoinEffect : IPropEffect
{
    public void Excute(GameObject prop)
    {
        var behavior = prop.GetComponent<CoinBehavior>();
        int modelId = CsvTable<CSVProp>.GetRow(behavior.PropId).ModelId;
        // For example, model 100102 counts a big coin. A model id outside these three increases
        // none of the type counters.
        if(modelId == 100101)
        {
            GKInfo.AddSmallCoin();
        }
        else if (modelId == 100102)
        {
            GKInfo.AddBigCoin();
        }
        else if (modelId == 100103)
        {
            GKInfo.AddCoinDui();
        }
        PlayAudio(behavior.PropId);
        PackManager.Coin += behavior.Prop;
        int coin = PackManager.Coin;
        // The wallet total is read after the addition and passed by ref to the UI.
        UIManager.GetUI<UIGame>().UpdateCollectedCoins(ref coin);
        GKManager.PickupProp(behavior.PropId);

        behavior.Recycle();

        //local effect
        GKInfo.AddCoin(behavior.Prop);
        GatFxManager.ShowCoinFx();
    }

    /// <summary>
    /// This is the same sound lookup as in the other pickup effects: a table sound id of 0 plays
    /// nothing.
    /// </summary>
    private void PlayAudio(int id)
    {
        int auId = CsvTable<CSVProp>.GetRow(id).SoundId;
        if(auId == 0)
        {
            return;
        }
        AudioManager.Instance.PlayAudio(auId, -1);
    }
}
