/*
 * Shows the collected coins and adds them to the saved coin count and the gain record. It also
 * keeps a total that Add raises by chest coins.
 */
using UnityEngine;

public class UICoinSettlement : MonoBehaviour 
{
    public UILabel collectLabel, passedLabel;
	const string IncrementFormat = "(+{0})";
    int total;

    public void Own(int collect, int missionComplete)
    {
        string c = collect.ToString();
        int increment = collect;
        // A zero or negative amount adds nothing and shows just the number; 25 shows "25(+25)".
        if (increment > 0)
        {
            c += string.Format(IncrementFormat, increment);
            Save.GetPackData().CoinCount += increment;
			Main.GainCurrentAndCoin("领取任务奖励",MoneyType.Coin, increment);
        }
        collectLabel.text = c;

        total = collect + missionComplete + increment;
        if (passedLabel != null)
            passedLabel.text = missionComplete.ToString();
    }

    public void Add(int chestCoins)
    {
        total += chestCoins;
    }
}
