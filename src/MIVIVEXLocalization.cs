/*
 * Holds the current language and a table of Lang rows keyed by integer id, where each language is
 * a string property of Lang. Setting language loads the table on first use and broadcasts
 * OnLocalize so that widgets refresh. Get reads, by reflection, the property named after the
 * current language. LoadUsingLan picks the starting language from its argument, the saved Language
 * preference or the first Lang property, in that order.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class MIVIVEXLocalization : MonoBehaviour
{
    static string mLanguage;
    static string[] mLanguages;
    static Dictionary<int, Lang> mDic;

    public static string language
    {
        get
        {
            return mLanguage;
        }
        set
        {
            // Assigning the language that is already current does nothing and sends no broadcast.
            if (mLanguage != value)
            {
                mLanguage = value;
                LoadAndSelect(mLanguage);
            }
        }
    }

    private static void LoadAndSelect(string usingLanguage)
    {
        if (mDic == null)
        {
            // The language list is built here only if LoadUsingLan has not built it already.
            mDic = CsvTable<Lang>.GetTable();
            if (mLanguages == null)
            {
                LoadLanguages();
            }
        }
        mLanguage = usingLanguage;
        UIRoot.Broadcast("OnLocalize");
    }

    public static string Get(int key)
    {
        if (mDic != null)
        {
            // A key missing from the table throws KeyNotFoundException, and Get returns null while
            // the table is not yet loaded.
            Lang item = mDic[key];
            Type tType = item.GetType();
            //mDic的每一个Lang都是一致的数据，如果通过key得到对应的value，差的就是属性。
            PropertyInfo info = tType.GetProperty(mLanguage);
            // GetProperty returns null when no Lang property matches the language name.
            string strLanguage = info.GetValue(item, null) as string;
            return strLanguage;
        }
        return null;
    }

    /// <summary>
    /// 指定语言
    /// </summary>
    /// <param name="startLan"></param>
    public static void LoadUsingLan(string startLan)
    {
        // An explicit argument takes priority over the saved preference.
        string str = string.IsNullOrEmpty(startLan) ? PlayerPrefs.GetString("Language", string.Empty) : startLan;
        if (mLanguages == null)
        {
            LoadLanguages();
        }
        //初始化语言
        if (string.IsNullOrEmpty(str))
        {
            str = mLanguages[0];
        }
        else
        {
            int temp = 0;
            // temp counts up to the matching index, so reaching Length means no match. Example:
            // with languages [A, B], the name C leaves temp at 2, so A is picked.
            for (int i = 0; i < mLanguages.Length; i++)
            {
                if (str == mLanguages[i])
                    break;
                temp++;
            }
            if (temp >= mLanguages.Length)
                str = mLanguages[0];
        }
        print("默认语言是:" + str);
        language = str;
    }
    static void LoadLanguages()
    {
        Type tType = typeof(Lang);
        PropertyInfo[] infos = tType.GetProperties();
        // The array has room for every property except the one named ID, which the loop skips.
        int length = infos.Length - 1;
        mLanguages = new string[length];
        int num2 = 0;
        foreach (PropertyInfo info in infos)
        {
            if (info.Name != "ID")
            {
                mLanguages[num2] = info.Name;
                num2++;
            }
        }
    }
}
