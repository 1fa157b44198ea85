/*
 * Expands a prop id into the items it grants. The constructor reads the Prop table. Type 4 is a
 * pack whose fixed items and weighted random items come from its PackPropData row; any other type
 * grants itself, counted by its Value column. GetProp then returns every fixed item plus at most
 * one random pick.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PackProp : PropBase
{
    #region 参数
    private int m_PropCount;

    /// <summary>
    /// m_PropDict maps each random item id to its weight, and m_RanPropDict maps the same id to the
    /// count granted.
    /// </summary>
    private Dictionary<int, int> m_PropDict = new Dictionary<int, int>();
    private List<PropInfo> m_PropList = new List<PropInfo>();
	
    private Dictionary<int, int> m_FixPropDict = new Dictionary<int, int>();
    private Dictionary<int, int> m_RanPropDict = new Dictionary<int, int>();
   #endregion 

    public PackProp(int pPropId)
    {
        PropId = pPropId;
        m_FixPropDict.Clear();
        m_RanPropDict.Clear();
        PropDispose();
    }
    /// <summary>
    /// 对道具进行分发
    /// </summary>
    private void PropDispose()
    {
        int type = CsvTable<Prop>.GetRow(PropId).Type;
        if (type == 4)
        {
			SetFixPropList();
			SetRanPropList();
        }
        else if (CsvTable<Prop>.GetRow(PropId).Value != string.Empty)
        {
            // int.Parse throws if Value is not an integer.
            m_PropCount = int.Parse(CsvTable<Prop>.GetRow(PropId).Value);
            m_FixPropDict.Add(PropId, m_PropCount);
        }
        else
        {
            Debug.Log("Prop" + PropId + " Value is null");
        }

    }
    /// <summary>
    /// 获取道具
    /// </summary>
    /// <returns></returns>
    public List<PropInfo> GetProp()
    {
        foreach (KeyValuePair<int, int> item in m_FixPropDict)
        {
            PropInfo prop = new PropInfo();

            prop.PropId = item.Key;
            prop.PropCount = item.Value;
            // Items are appended to the same list on every call, so a second call returns the
            // earlier entries as well.
            m_PropList.Add(prop);
        }
        int rand = GetProbability(m_PropDict);
        // A result of 0 means no random item was picked, including when the pack has no random
        // entries.
        if (rand != 0)
        {
            PropInfo prop = new PropInfo();

            prop.PropId = rand;
            prop.PropCount = m_RanPropDict[rand];
            m_PropList.Add(prop);
        }
        return m_PropList;
    }
    /// <summary>
    /// 获取随机的概率
    /// </summary>
    /// <param name="pDict"></param>
    /// <returns></returns>
    private int GetProbability(Dictionary<int, int> pDict)
    {

        int sum = 0;
        foreach (KeyValuePair<int, int> prob in pDict)
        {
            sum += prob.Value;
        }
        // Range with int bounds excludes sum, so randVal lies in 0..sum-1. Example: weights {5:1,
        // 6:3} give sum 4; randVal 0 picks 5, while randVal 2 becomes 1 after subtracting 1 and
        // picks 6.
        int randVal = UnityEngine.Random.Range(0, sum);
        int propType = 0;
        foreach (KeyValuePair<int, int> prob in pDict)
        {
            if (randVal < prob.Value)
            {
                propType = prob.Key;
                break;
            }
            else
            {
                randVal -= prob.Value;
            }
        }
        return propType;
    }
    /// <summary>
    /// 设置所有的固定道具
    /// </summary>
    private void SetFixPropList()
    {
        String fixProp;

        PackPropData packData = CsvTable<PackPropData>.GetRow(PropId);
        if (packData == null)
        {
            Debug.LogError("can not find PackPropData of " + PropId);
            return;
        }
        fixProp = packData.FixProp;
        // FixProp holds entries like 101:2;102:1, giving id 101 count 2 and id 102 count 1; empty
        // segments are skipped, and a repeated id makes Add throw.
        String[] eachFix = fixProp.Split(';');
        for (int i = 0; i < eachFix.Length; i++)
        {
            if (!eachFix[i].Equals(String.Empty))
            {
                PropInfo prop = new PropInfo();
                String[] propByte = eachFix[i].Split(':');
                for (int j = 0; j < propByte.Length; j++)
                {
                    if (j == 0)
                    {
                        prop.PropId = int.Parse(propByte[j]);
                    }
                    else
                    {
                        prop.PropCount = int.Parse(propByte[j]);
                    }
                }
                m_FixPropDict.Add(prop.PropId, prop.PropCount);
            }
        }
    }
    /// <summary>
    /// 设置所有的随机道具
    /// </summary>
    private void SetRanPropList()
    {
        String ranProp;
        PackPropData packData = CsvTable<PackPropData>.GetRow(PropId);
        ranProp = packData.RanProp;
        String[] eachRan = ranProp.Split(';');
        for (int i = 0; i < eachRan.Length; i++)
        {
            if (!eachRan[i].Equals(String.Empty))
            {
                PropInfo prop = new PropInfo();
                // RanProp entries take the form id,count,weight: the weight goes to m_PropDict and
                // the count to m_RanPropDict. A segment that is malformed or repeats an id leaves
                // prop at id 0 and count 0, which is then added under key 0 if that key is absent.
                String[] propByte = eachRan[i].Split(',');
                if (propByte.Length == 3)
                {
                    if (!m_PropDict.ContainsKey(int.Parse(propByte[0])))
                    {
                        m_PropDict.Add(int.Parse(propByte[0]), int.Parse(propByte[2]));
                        prop.PropId = int.Parse(propByte[0]);
                        prop.PropCount = int.Parse(propByte[1]);
                    }
                }
                else
                {
                    Debug.Log("the csv is wrong" + propByte.Length);
                }  
                if (!m_RanPropDict.ContainsKey(prop.PropId))
                {
                    m_RanPropDict.Add(prop.PropId, prop.PropCount);
                }
            }
        }
    }
}
