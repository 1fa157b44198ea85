using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs a fusion: pays the rule of the chosen grade (Config.RongHeJson) and rolls its rate. Success
/// gives a random part of the next grade into the bag; failure names the part it would have given
/// (shown fading away) and refunds the rule's fail bonus. Unpaid counts as a failure without refund.
/// </summary>
public class RongHeControl
{
    private List<RongHeOption> m_Options;

    /// <summary>
    /// The rule of the last grade asked for.
    /// </summary>
    public RongHeOption o { get; private set; }

    public RongHeControl()
    {
        m_Options = JsonManager.StringToObject<List<RongHeOption>>(Config.RongHeJson, new List<RongHeOption>());
    }

    public RongHeOption GetColor(int pColor)
    {
        o = m_Options.Find(one => one.color == pColor);
        if (o == null)
        {
            Debug.LogError("RongHeJson has no rule for color " + pColor);
            o = new RongHeOption();
            o.color = pColor;
            o.costType = (int)MoneyType.Coin;
        }
        return o;
    }

    public bool BeginRongHe(int pColor, out int resultPJ)
    {
        RongHeOption option = GetColor(pColor);
        int nextColor = PJGlobal.instance.GetNext(pColor);

        bool isPaid;
        Save.GetPackData().Cost((MoneyType)option.costType, option.cost, out isPaid);
        bool success = isPaid && Random.Range(0, 100) < option.rate;

        resultPJ = RandomPJ(nextColor);
        if (success)
        {
            Save.GetPeiJianData().InBag(resultPJ, 1);
        }
        else if (isPaid)
        {
            Save.GetPackData().Earn((MoneyType)option.failType, option.failBonus);
        }
        return success;
    }

    private int RandomPJ(int pColor)
    {
        List<int> ids = new List<int>();
        foreach (var kv in CsvTable<PeiJian>.GetTable())
        {
            if (kv.Value.Color == pColor)
            {
                ids.Add(kv.Key);
            }
        }
        return ids.Count > 0 ? ids[Random.Range(0, ids.Count)] : 0;
    }
}
