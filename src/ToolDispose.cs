/*
 * Static helpers for vibration, searching transform hierarchies by exact or partial name, walking
 * down first children, trimming paths, timing a daily target and looking up localized text. The
 * search helpers recurse depth first in child order. A node whose name matches is taken without
 * searching its own children. GetLangMsg by string parses an id and defers to the integer version,
 * which reads a row of the language table.
 */
using UnityEngine;
using System.Collections.Generic;

public class ToolDispose : MonoBehaviour
{
    public static void Vibrate(bool pForce = false)
    {
        // Vibration is skipped when the setting is off unless pForce is set; the revive check
        // below applies even when forced.
        if (!Save.GetSettingsData().isVibOn && !pForce)
            return;

        if (!GKManager.InRevive)
        {
            Handheld.Vibrate();
        }


    }

    /// <summary>
    /// 根据名字获取子对象
    /// </summary>
    /// <returns>The child.</returns>
    /// <param name="pParent">P parent.</param>
    /// <param name="pName">P name.</param>
    public static Transform GetChild(Transform pParent, string pName)
    {
        int nChildCount = pParent.childCount;
        if (nChildCount <= 0) return null;

        Transform nGetChild = null;
        Transform nCurChild = null;

        // Each child is tested, then its subtree, before the next sibling, so the first match in
        // that order is returned, or null when there is none.
        for (int i = 0; i < nChildCount; i++)
        {
            nCurChild = pParent.GetChild(i);
            if (nCurChild.name.Equals(pName))
            {
                nGetChild = nCurChild;
            }
            else
            {
                nGetChild = GetChild(nCurChild, pName);
            }
            if (nGetChild != null)
            {
                return nGetChild;
            }
        }

        return nGetChild;
    }

    /// <summary>
    /// 获取子组件
    /// </summary>
    /// <param name="pParent"></param>
    /// <param name="PName"></param>
    /// <returns></returns>
    public static T GetChildComponent<T>(Transform pParent, string PName) where T : Component
    {
        Transform nChild = GetChild(pParent, PName);
        if (nChild == null)
        {
            return null;
        }

        return nChild.GetComponent<T>();
    }

    /// <summary>
    /// 获取所有子对象
    /// </summary>
    /// <param name="pParent"></param>
    /// <param name="PName"></param>
    public static void GetChilds(Transform pParent, string pName, ref List<Transform> pChildList)
    {
        // The list is created when null, so callers can pass null and still receive results
        // through ref.
        if (pChildList == null)
        {
            pChildList = new List<Transform>();
        }

        int nChildCount = pParent.childCount;
        if (nChildCount <= 0) return;

        Transform nGetChild = null;
        Transform nCurChild = null;

        for (int i = 0; i < nChildCount; i++)
        {
            nCurChild = pParent.GetChild(i);
            // Names must match exactly. A matching child is added and its descendants are not
            // searched, so nested matches under it are left out.
            if (nCurChild.name.Equals(pName))
            {
                pChildList.Add(nCurChild);
            }
            else
            {
                GetChilds(nCurChild, pName, ref pChildList);
            }
        }
    }

    /// <summary>
    /// 获取子对象
    /// </summary>
    /// <param name="pParent"></param>
    /// <param name="pName"></param>
    public static Transform GetFuzzyChild(Transform pParent, string pFuzzyName)
    {
        if (pParent == null) return null;

        int nChildCount = pParent.childCount;
        if (nChildCount <= 0) return null;

        Transform nGetChild = null;
        Transform nCurChild = null;

        for (int i = 0; i < nChildCount; i++)
        {
            nCurChild = pParent.transform.GetChild(i);
            // String.Contains is ordinal and case-sensitive, so an empty pFuzzyName matches the
            // first child.
            if (nCurChild.name.Contains(pFuzzyName))
            {
                nGetChild = nCurChild;
            }
            else
            {
                nGetChild = GetFuzzyChild(nCurChild, pFuzzyName);
            }
            if (nGetChild != null)
            {
                return nGetChild;
            }
        }

        return nGetChild;
    }

    /// <summary>
    /// 获取所有子对象
    /// </summary>
    /// <param name="pParent"></param>
    /// <param name="PFuzzyName"></param>
    public static void GetFuzzyChilds(Transform pParent, string pFuzzyName, ref List<Transform> pChildList)
    {
        if (pChildList == null)
        {
            pChildList = new List<Transform>();
        }

        // This check comes after the list is created, so a null parent still hands back an empty
        // list.
        if (pParent == null) return ;

        int nChildCount = pParent.childCount;
        if (nChildCount <= 0) return ;

        Transform nCurChild = null;

        for (int i = 0; i < nChildCount; i++)
        {
            nCurChild = pParent.transform.GetChild(i);
            if (nCurChild.name.Contains(pFuzzyName))
            {
                pChildList.Add(nCurChild);
            }
            else
            {
                GetFuzzyChilds(nCurChild, pFuzzyName, ref pChildList);
            }
        }
    }

    /// <summary>
    /// 获取多层父子结构的子(0,1,2,...)
    /// </summary>
    /// <param name="pParent"></param>
    /// <param name="pLevel"></param>
    /// <returns></returns>
    public static GameObject FirstChildLevel(GameObject pParent, int pLevel)
    {
        if (pParent == null) return null;
        Transform nTrans = pParent.transform;
        // Follows child index 0 pLevel times; a pLevel of 0 or less returns pParent itself.
        for (int i = 0; i < pLevel; i++)
        {
            if (nTrans == null) return null;
            nTrans = nTrans.GetChild(0);
        }

        if (nTrans == null) return null;

        return nTrans.gameObject;
    }

    /// <summary>
    /// 获取字符串的配置文件
    /// </summary>
    /// <param name="pPath"></param>
    /// <returns></returns>
    public static string GetLastName(string pPath)
    {
        // With no slash, LastIndexOf gives -1 and the whole string is returned. "a/b/c.txt" gives
        // "c.txt", and a trailing slash gives an empty string.
        int nIndex = pPath.LastIndexOf("/") + 1;
        return pPath.Substring(nIndex);
    }

    /// <summary>
    /// 获取配置的假定时间
    /// </summary>
    /// <param name="pHour"></param>
    /// <param name="pMinute"></param>
    /// <param name="pSecond"></param>
    /// <returns></returns>
    public static int GetNextDataFitTime(int pHour, int pMinute, int pSecond)
    {
        int nHour = 0;
        int nMinute = 0;
        int nSecond = 0;

        // Returns the seconds until the next pHour:pMinute:pSecond. A target hour equal to or
        // before the current hour rolls to the next day. For example, at 10:30:00 a target of
        // 8:00:00 gives 22 hours and −30 minutes: 79200 − 1800 = 77400 seconds, which is 21.5
        // hours.
        if (System.DateTime.Now.Hour < pHour)
        {
            nHour = pHour - System.DateTime.Now.Hour;
        }
        else
        {
            nHour = 24 - System.DateTime.Now.Hour + pHour;
        }

        // Minutes and seconds may go negative; they are summed with the hour part rather than
        // borrowed.
        nMinute = pMinute - System.DateTime.Now.Minute;
        nSecond = pSecond - System.DateTime.Now.Second;

        return nHour * 3600 + nMinute * 60 + nSecond;
    }

    /// <summary>
    /// 获取多语言内容
    /// </summary>
    /// <param name="pMsgId"></param>
    /// <returns></returns>
    public static string GetLangMsg(int pId)
    {
        // Id 0 and ids with no row give an empty string; an unrecognized language falls back to
        // Simplified Chinese.
        if (pId == 0) return string.Empty;
        Lang_GK nLangGK = CsvTable<Lang_GK>.GetRow(pId);
        if(nLangGK == null)
        {
            return string.Empty;
        }
        switch (MulLan.now)
        {
            case Language.SimpleChinese:
                return nLangGK.Msg_SC;
            case Language.Traditional:
                return nLangGK.Msg_TC;
            case Language.English:
                return nLangGK.Msg_Eg;
            default:
                return nLangGK.Msg_SC;
        }
    }

    /// <summary>
    /// 获取多语言内容
    /// </summary>
    /// <param name="pMsgId"></param>
    /// <returns></returns>
    public static string GetLangMsg(string pStrId)
    {
        if(string.IsNullOrEmpty(pStrId))
        {
            return string.Empty;
        }

        pStrId = pStrId.Trim();

        int nId = 0;
        // Text that does not parse leaves nId at 0, which returns an empty string.
        int.TryParse(pStrId, out nId);
        return GetLangMsg(nId);
    }
}
