/*
 * Maps store pay codes to billing entries loaded from the BillingCode CSV table and starts billing
 * through CmBillingAndroid. Init must run before GetPayCode or Billing.
 */
using UnityEngine;
using System.Collections.Generic;

public class PayData : ManagerBase
{
    public static readonly PayData Instance = new PayData();
    private Dictionary<string, BillingCode> m_PayCodeDict;
    /// <summary>
    /// 移动计费点：*
    /// </summary>
    /// <param name="pCode"></param>
    /// <returns></returns>
    public static string GetPayCode(string pCode)
    {
        // A code missing from the table comes back unchanged, and so does any code while IsYDJD is
        // false; only IsYDJD swaps in JD_CODE.
        BillingCode pBillingCode = null;
        Instance.m_PayCodeDict.TryGetValue(pCode, out pBillingCode);
        if (pBillingCode == null)
        {
            return pCode;
        }
        if (AndroidSDK.IsYDJD)
        {
            return pBillingCode.JD_CODE;
        }
        return pCode;
    }
    public override void Init()
    {
        base.Init();
        m_PayCodeDict = new Dictionary<string, BillingCode>();
        foreach (BillingCode pBillingCode in CsvTable<BillingCode>.GetTable().Values)
        {
            // Entries are keyed by CODE, so a later row with the same CODE overwrites an earlier
            // one.
            m_PayCodeDict[pBillingCode.CODE] = pBillingCode;
        }
    }

    public static void Billing(string pCode)
    {
        pCode = GetPayCode(pCode);
        // Billing is skipped when the activation flag is already set; results are directed to
        // OnBillingResult on PayObject.
        if (!CmBillingAndroid.Instance.GetActivateFlag(pCode))
        {
            CmBillingAndroid.Instance.DoBilling(true, true, pCode, string.Empty, "PayObject", "OnBillingResult");
        }
    }
}
