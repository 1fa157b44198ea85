/*
 * Builds and checks ten-character hex gift codes, and records in the save which gift indices have
 * already been redeemed. The first and last characters of a code select a row of GiftKey.keyList.
 * That row lists, in order, the positions of two index digits, two random digits and four check
 * digits. MakeGiveBagKey scatters the digits to those positions. DoGiveBag reads them back,
 * compares the check value with ToolMath.GetERE16, rejects reuse, saves the index and schedules
 * one of the GiftDispose popups.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 礼包数据
/// </summary>
public class GiftBagData : SaveBase
{
    /// <summary>
    /// 领取过的礼包
    /// </summary>
    public List<int> giftBagList;

    public override void Init()
    {
        // Starts with an empty list of redeemed gift indices.
        giftBagList = new List<int>();
    }
}

/// <summary>
/// 管理礼包相关内容
/// </summary>
public class GiftBagManager
{
    /// <summary>
    /// 进行转换
    /// </summary>
    public static int ToIntOf(string pCodeKey, params int[] pList)
    {
        // Joins the characters at the given positions and parses them as hex. For example, code
        // "A1B2" with positions 0 and 2 gives "0xAB", which is 171. An out-of-range position, a
        // non-hex character or an empty position list returns 0.
        string key = "0x";
        try
        {
            foreach (int length in pList)
            {
                key += pCodeKey[length];
            }
            return Convert.ToInt32(key, 16);
        }
        catch
        {
            return 0;
        }
    }

    /// <summary>
    /// 获取ERE
    /// </summary>
    public static int GetERE(string pCodeKey)
    {
        return ToIntOf(pCodeKey, 1, 3, 5, 7);
    }

    /// <summary>
    /// 获取道具Id
    /// </summary>
    public static int GetPropId(string pCodeKey)
    {
        return ToIntOf(pCodeKey, 2, 6);
    }

    /// <summary>
    /// 获取随机值
    /// </summary>
    public static int GetRandom(string pCodeKey)
    {
        return ToIntOf(pCodeKey, 0, 4);
    }

    /// <summary>
    /// 获取ERE
    /// </summary>
    public static UInt16 ToEREValue(string pCodeKey, int[] pIndexList)
    {
         // Reads the first and last characters followed by the first entries of the row, parses
         // them as one hex int and returns GetERE16 over its four bytes. With an eight-entry row
         // and a ten-character code, this covers positions 0 and 9 plus row entries 0 to 3. These
         // are the same six digits that MakeGiveBagKey hashes.
         int[] keys = new int[pIndexList.Length - 2];
         keys[0] = 0;
         keys[1] = pCodeKey.Length - 1;
         for(int i=0;i<pIndexList.Length - 4;i++)
         {
             keys[i + 2] = pIndexList[i];
         }
         int value = ToIntOf(pCodeKey, keys);
        byte[] buffer = BitConverter.GetBytes(value);
        return ToolMath.GetERE16(buffer, 0, buffer.Length);
    }

    /// <summary>
    /// 转成16进制
    /// </summary>
    public static string ToFit0x(int pValue, int pLen)
    {
        // Produces uppercase hex, left-padded with zeros to pLen. Longer values are kept whole:
        // (10, 2) gives "0A" and (300, 2) gives "12C".
        string key = string.Format("{0:X}", pValue);
        if (key.Length >= pLen)
        {
            return key;
        }
        else
        {
            int count = pLen - key.Length;
            for (int i = 0; i < count; i++)
            {
                key = key.Insert(0, "0");
            }
            return key;
        }
    }

    /// <summary>
    /// 从key值获取
    /// </summary>
    /// <returns></returns>
    private static int GetIntFormKey(string pCodeKey, int pCount, int[] pIndexList, ref int pIndex)
    {
        // Takes pCount positions starting at pIndex and advances the shared pIndex, so consecutive
        // calls walk through the row in order.
        int[] keys = new int[pCount];
        for (int i = 0; i < pCount; i++)
        {
            keys[i] = pIndexList[pIndex++];
        }

        return ToIntOf(pCodeKey, keys);
    }

    /// <summary>
    /// 使用礼包码
    /// </summary>
    /// <param name="pCodeKey">Code单号</param>
    public static void DoGiveBag(string pCodeKey)
    {
        // Uppercasing and removing spaces and dashes lets grouped or lowercase input match the
        // generated form.
        pCodeKey = pCodeKey.ToUpper();
        pCodeKey = pCodeKey.Replace(" ", string.Empty);
        pCodeKey = pCodeKey.Replace("-", string.Empty);
        int panelKey = ToIntOf(pCodeKey, 0, pCodeKey.Length - 1);
        // A selector outside the table's range is dropped silently, with no error popup.
        if (panelKey < 0 || panelKey >= GiftKey.keyList.Count) return;
        int[] panelKeyList = GiftKey.keyList[panelKey];
        int pIndex = 0;
        // Row entries are used in order: two for the index, two for the random digits and four for
        // the check value, matching the order in MakeGiveBagKey.
        int curIndex = GetIntFormKey(pCodeKey, 2, panelKeyList, ref pIndex);
        int random = GetIntFormKey(pCodeKey, 2, panelKeyList, ref pIndex);
        int ere = GetIntFormKey(pCodeKey, 4, panelKeyList, ref pIndex);
        // A check value that is zero or does not match shows the error popup after a short delay.
        if (ere == 0 || ere != ToEREValue(pCodeKey, panelKeyList))
        {
            TimeManager.AddTimeBack(GiftDispose.ShowGiftBagError, 0.0f, 0.2f);
            return;
        }

        // Only indices from 1 to 255 are accepted.
        if (curIndex <= 0 || curIndex > 255)
        {
            TimeManager.AddTimeBack(GiftDispose.ShowGiftBagError, 0.0f, 0.2f);
            return;
        }

        // A code whose index is already saved shows the already-claimed popup. Otherwise the index
        // is recorded before the window is scheduled, so entering the same code again is refused.
        if (Save.GetGiftBagData().giftBagList.Contains(curIndex))
        {
            TimeManager.AddTimeBack(GiftDispose.ShowGiftBagReUse, 0, 0.2f);
            return;
        }
        Save.GetGiftBagData().giftBagList.Add(curIndex);
        string statisticsIndex = "LB_" + curIndex;
        AndroidSDK.SendEvent(statisticsIndex);
        TimeManager.AddTimeBack(GiftDispose.ShowGiftBagWindow, 0.0f, 0.2f, 1, curIndex);
    }

    /// <summary>
    /// 排序key
    /// </summary>
    private static void SortOfKey(string pKey, ref string[] pKeyPanel, ref int pIndex, int[] pIndexList)
    {
        // Places each character of pKey at the next position from pIndexList and advances the
        // shared pIndex.
        for (int i = 0; i < pKey.Length; i++)
        {
            pKeyPanel[pIndexList[pIndex++]] = pKey[i].ToString();
        }
    }

    /// <summary>
    /// 生成礼物Key值
    /// </summary>
    /// <param name="pPropId">道具Id</param>
    public static string MakeGiveBagKey(int pPropId)
    {
        // With int arguments the upper bound is excluded, so the row selector and the random value
        // each range from 0 to 254.
        int panelKey = UnityEngine.Random.Range(0, 255);
        string panelKeyCode = ToFit0x(panelKey, 2);
        // pPropId is written as two hex digits, and DoGiveBag accepts only 1 to 255 when reading
        // it back.
        string giftIndex = ToFit0x(pPropId, 2);
        int rnadomKey = UnityEngine.Random.Range(0, 255);
        string rnadomCode = ToFit0x(rnadomKey, 2);
        string EREValue = panelKeyCode + giftIndex + rnadomCode;
        // The check value covers six hex digits: row selector, gift index and random value, parsed
        // as one int. For example, "0A05FF" becomes 0x0A05FF.
        int ERECode = ToIntOf(EREValue, 0, 1, 2, 3, 4, 5);
        byte[] buffer = BitConverter.GetBytes(ERECode);
        UInt16 ERE = ToolMath.GetERE16(buffer, 0, buffer.Length);
        string ereCode = ToFit0x(ERE, 4);
        int index = 0;
        int[] currenPanelIndexList = GiftKey.keyList[panelKey];
        // Slots 0 and 9 hold the row selector, and the other eight are filled from the row. Any
        // slot the row leaves empty stays null and makes the join below fail.
        string[] neaCode = new string[10];
        neaCode[0] = panelKeyCode[0].ToString();
        neaCode[neaCode.Length - 1] = panelKeyCode[1].ToString();
        SortOfKey(giftIndex, ref neaCode, ref index, currenPanelIndexList);
        SortOfKey(rnadomCode, ref neaCode, ref index, currenPanelIndexList);
        SortOfKey(ereCode, ref neaCode, ref index, currenPanelIndexList);
     
        string retCode = string.Empty;
        for (int i = 0; i < neaCode.Length; i++)
        {
            retCode += neaCode[i].ToString();
        }
        return retCode;
    }
}

/// <summary>
/// 礼包
/// </summary>
public class GiftDispose
{
    /// <summary>
    /// 弹窗
    /// </summary>
    public static void ShowGiftBagWindow(params object[] pArgs)
    {
        // Expects the gift index boxed as an int in the first argument, as DoGiveBag passes it.
        int curGiftBagIndex = (int)pArgs[0];
        UIStore.GetGiftPack(curGiftBagIndex);
    }

    /// <summary>
    /// 礼包错误
    /// </summary>
    public static void ShowGiftBagError(params object[] pArgs)
    {
        InfoPopControl.instance.Pop(InfoPopType.WrongGiftCode);
    }
    /// <summary>
    /// 已经领取过
    /// </summary>
    public static void ShowGiftBagReUse(params object[] pArgs)
    {
        InfoPopControl.instance.Pop(InfoPopType.HaveGetGift);
    }
}
