/*
 * Provides static random helpers for the birth code: a percent chance, weighted picks from
 * id-to-weight dictionaries, and sets of distinct integers. A weighted pick takes one draw and
 * walks the entries, subtracting each weight, until the draw falls inside an entry.
 */
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class ProbabilityTool
{

    /// <summary>
    /// 根据概率获取结果
    /// </summary>
    /// <param name="probability">probability</param>
    public static bool GetBool(int probability)
    {
        // probability is a percent. For example, 30 with a draw of 45 misses the true entry,
        // leaves 15 and lands in the false entry of 70.
        Dictionary<bool, int> prop = new Dictionary<bool, int>();
        prop.Add(true, probability);
        prop.Add(false, 100 - probability);
        int rand = UnityEngine.Random.Range(0, 100);
        bool result = false;
        foreach (var kv in prop)
        {
            if (rand < kv.Value)
            {
                return kv.Key;
            }
            rand -= kv.Value;
        }
        return result;
    }

    /// <param name="sum">n个不重复数</param>
    /// <param name="max">范围 1至max</param>
    public static int[] getRandoms(int sum, int max)
    {
        int[] r = new int[sum];
        int temp = 0;//用于暂存变量
        Hashtable h = new Hashtable();
        System.Random rnd = new System.Random();
        int sameNum = 0;//调试用代码
        // A repeated value is simply drawn again until sum distinct values are collected.
        while (h.Count < sum) //如果hashtable中键值对个数不到指定个数
        {
            // Results fall in 1 to max, and the loop never ends if sum > max.
            int strindex = rnd.Next(1, max + 1);
            if (!h.ContainsValue(strindex) && strindex != 0)//如果hashtable中不存在该值且不为0
            {
                h.Add(strindex, strindex);//加入到hashtable
                r[temp] = strindex;//加入到数组中
                temp++;//加1
            }
            sameNum++;
        }

        //对数组从小到大排序
        for (int i = 0; i < (r.Length - 1); i++)
        {
            for (int j = 0; j < (r.Length - i - 1); j++)
            {
                if (r[j] > r[j + 1])
                {
                    int max0;//用于倒序交换
                    max0 = r[j];
                    r[j] = r[j + 1];
                    r[j + 1] = max0;
                }
            }
        }
        return r;
    }

    public static int GetInt(Dictionary<int, int> pDict)
    {
        int max = 0;
        foreach (KeyValuePair<int, int> kv in pDict)
        {
            max += kv.Value;
        }
        // Draws from 0 to max-1, so each entry is picked in proportion to its weight.
        int rand = UnityEngine.Random.Range(0, max);
        int result = 0;
        // For example, {7: 20, 9: 80} sums to 100, and a draw of 35 passes 7, leaves 15 and picks
        // 9. An empty dictionary matches nothing and gives 0.
        foreach (KeyValuePair<int, int> kv in pDict)
        {
            if (rand < kv.Value)
            {
                result = kv.Key;
                break;
            }
            rand -= kv.Value;
        }

        return result;
    }

    public static int GetInt(Dictionary<int, int> pDict, int cur)
    {
        // Works on a copy so the caller's dictionary keeps cur. For example, {1: 50, 2: 30, 3: 20}
        // with cur 1 draws from 0 to 49 over 2 and 3.
        Dictionary<int, int> tmp = new Dictionary<int, int>(pDict);
        if (tmp.ContainsKey(cur))
        {
            tmp.Remove(cur);
        }
        int max = 0;
        foreach (KeyValuePair<int, int> kv in tmp)
        {
            max += kv.Value;
        }

        // With one entry left, it is returned without drawing.
        if (tmp.Count == 1)
        {
            KeyValuePair<int, int> kv = tmp.First();
            return kv.Key;
        }
        int rand = UnityEngine.Random.Range(0, max);
        int result = 0;
        foreach (KeyValuePair<int, int> kv in tmp)
        {
            if (rand < kv.Value)
            {
                result = kv.Key;
                break;
            }
            rand -= kv.Value;
        }

        return result;
    }

    /// <summary>
    /// 得到一个范围随机数，且不等于cur
    /// </summary>
    /// <param name="cur">当前值</param>
    /// <param name="min">最小范围</param>
    /// <param name="max">最大范围</param>
    public static int GetRandInt(int cur, int min, int max)
    {
        // max is inclusive here, and the loop can end only if some value in min..max differs from
        // cur.
        int rand = UnityEngine.Random.Range(min, max + 1);
        while (rand == cur)
        {
            rand = UnityEngine.Random.Range(min, max + 1);
        }
        return rand;
    }

    /// <summary>
    /// 随机向左或者向右
    /// </summary>
    public static MoveDirection GetMoveDirection()
    {
        // Gives 0 or 1 with equal chance.
        int rand = UnityEngine.Random.Range(0, 2);
        if(rand == 0)
        {
            return MoveDirection.Left;
        }

        return MoveDirection.Right;
    }

    /// <summary>
    /// 获取不重复的数组:范围:0-max
    /// </summary>
    public static int[] GetRandN(int n, int max)
    {
        // The values come from 0 to max-1 and stay in draw order. Removing each pick from the pool
        // keeps them distinct, and n must not exceed max.
        int[] resultArr = new int[n];
        List<int> listTemp = new List<int>();
        for (int i = 0; i < max; i ++)
        {
            listTemp.Add(i);
        }
        for (int i = 0; i < n; i++)
        {
            int randIndex = UnityEngine.Random.Range(0, listTemp.Count);
            resultArr[i] = listTemp[randIndex];
            listTemp.RemoveAt(randIndex);
        }

        return resultArr;
    }
}
