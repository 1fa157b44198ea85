/*
 * Static numeric helpers: shallow copies of lists and arrays, clamping, truncation, path length,
 * probability rolls, weighted random picks and a 16-bit checksum over a byte range.
 */
using UnityEngine;
using System.Collections.Generic;
public class ToolMath
{
	/// <summary>
	/// 复制列表
	/// </summary>
	/// <returns>The list.</returns>
	/// <param name="pBaseList">P base list.</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public static List<T> CopyList<T>(List<T> pBaseList)
	{
		List<T> nGetList = new List<T>();
		// For reference types only the references are copied, so the elements stay shared with
		// pBaseList.
		foreach(T nData in pBaseList)
		{
			nGetList.Add(nData);
		}
		return nGetList;
	}

	/// <summary>
	/// 浮点数数组长度不变转成向量
	/// </summary>
	/// <returns>The vector3.</returns>
	/// <param name="pFloatValues">P float values.</param>
	public static Vector3 FloatsToVector3(float[] pFloatValues)
	{
		// Needs at least three elements; any after the third are ignored.
		return new Vector3(pFloatValues[0], pFloatValues[1], pFloatValues[2]);
	}

	/// <summary>
	/// 保留三位小数
	/// </summary>
	/// <returns>The float.</returns>
	/// <param name="pValue">P value.</param>
	public static float ToMinFloat(float pValue)
	{
		// The cast truncates toward zero: 1.23456 becomes 1234 and then 1.234, and −1.2345 becomes
		// −1.234. The product must fit in an int.
		int nIValue = (int)(pValue * 1000);
		return nIValue / 1000f;
	}

    /// <summary>
    /// 计算一组短向量有多长
    /// </summary>
    public static float Vector3Len(Vector3[] pPoints)
    {
        // Sums the distances between consecutive points; fewer than two points have no segment and
        // give 0.
        if (pPoints.Length <= 1)
            return 0;

        float _lenth = 0;
        var _lastPoint = pPoints[0];
        for (int i = 1; i < pPoints.Length; ++i)
        {
            _lenth += Vector3.Distance(_lastPoint, pPoints[i]);
            _lastPoint = pPoints[i];
        }
        return _lenth;
    }

    /// <summary>
    /// 复制数组
    /// </summary>
    /// <param name="pInts"></param>
    /// <returns></returns>
    public static int[] CopyInts(int[] pInts)
    {
        int[] nGetInts = new int[pInts.Length];
        for (int i = 0; i < pInts.Length; i++)
        {
            nGetInts[i] = pInts[i];
        }

        return nGetInts;
    }

    public static float[] CopyFloats(float[] pFloats)
    {
        float[] nGetInts = new float[pFloats.Length];
        for (int i = 0; i < pFloats.Length; i++)
        {
            nGetInts[i] = pFloats[i];
        }

        return nGetInts;
    }

    /// <summary>
    /// 数值限制
    /// </summary>
    /// <returns></returns>
    public static float Limit(float pCurValue, float pMin, float pMax)
    {
        // Returns the value unchanged when it lies inside pMin to pMax, otherwise the bound it
        // crossed.
        if (pCurValue > pMax) return pMax;
        if (pCurValue < pMin) return pMin;
        return pCurValue;
    }

    /// <summary>
    /// 是否概率出现
    /// </summary>
    /// <param name="pCur"></param>
    /// <param name="pMax"></param>
    /// <returns></returns>
    public static bool InProb(int pCur, int pMax = 100)
    {
        // The integer Range excludes its upper bound, so the roll is 1 to pMax. pCur 30 with pMax
        // 100 succeeds on 30 of 100 rolls; pCur ≥ pMax always succeeds and pCur ≤ 0 never does.
        int nResultValue = UnityEngine.Random.Range(1, pMax + 1);
        return pCur >= nResultValue;
    }

    /// <summary>
    /// 返回两个值相差
    /// </summary>
    /// <param name="pOne"></param>
    /// <param name="pTwo"></param>
    /// <returns></returns>
    public static float AbsOf(float pOne, float pTwo)
    {
        return Mathf.Abs(pOne - pTwo);
    }

    /// <summary>
    /// pCheck是否在pValues的范围内
    /// </summary>
    /// <param name="pValues"></param>
    /// <param name="pCheck"></param>
    /// <returns></returns>
    public static bool IntInValues(int[] pValues, int pCheck)
    {
        if (pValues == null) return false;
        foreach (int nValue in pValues)
        {
            if (nValue == pCheck) return true;
        }
        return false;
    }

    /// <summary>
    /// 求ERE06校验值
    /// </summary>
    /// <param name="pDataByte"></param>
    /// <param name="pStartIndex"></param>
    /// <param name="pLen"></param>
    /// <returns></returns>
    public static ushort GetERE16(byte[] pDataByte, int pStartIndex, int pLen)
    {
        // Reads pLen bytes from pStartIndex, starting from 0 and taking each byte least
        // significant bit first. When the low bits of byte and accumulator differ, the accumulator
        // shifts right and is XORed with 0xA001; otherwise it only shifts.
        ushort _getValue = 0;
        for (int i = 0; i < pLen; i++)
        {
            byte _curByte = pDataByte[i + pStartIndex];
            for (ushort j = 0; j < 8; j++)
            {
                _getValue = ((_curByte ^ _getValue) & 1) == 0
                    ? (ushort) (_getValue >> 1)
                    : (ushort) ((_getValue >> 1) ^ 0xA001);
                _curByte = (byte) (_curByte >> 1);
            }
        }
        return _getValue;
    }

    public static float GetRandomValue(float[] pList)
    {
        if (pList == null || pList.Length <= 0)
        {
            return 0;
        }

        // Picks an element uniformly; a null or empty array gives 0.
        return pList[UnityEngine.Random.Range(0, pList.Length)];
    }

    /// <summary>
    /// 产生随机道具
    /// </summary>  
    /// <param name="pList"></param>
    /// <param name="pProbIndex"></param>
    /// <returns></returns>
    public static int[] RandomItem(List<int[]> pList, int pProbIndex)
    {
        if (pList == null || pList.Count <= 0)
        {
            Debug.LogError("random list is null or count is 0");
            return null;
        }

        // Weights sit at index pProbIndex of each entry. The total starts at 1 because the integer
        // Range excludes its upper bound, so the roll falls in 1 to the weight sum. For example,
        // weights 3, 5, 2 give a roll of 1–10: 1–3 picks the first, 4–8 the second and 9–10 the
        // third.
        int nProb = 1;
        for (int i = 0; i < pList.Count; i++)
        {
            nProb += pList[i][pProbIndex];
        }
        int nProbIndex = 0;
        int nRandom = UnityEngine.Random.Range(1, nProb);
        for (int i = 0; i < pList.Count; i++)
        {
            nProbIndex += pList[i][pProbIndex];
            if (nRandom <= nProbIndex)
            {
                return pList[i];
            }
        }
        // Reached only when no running total reaches the roll, such as when all weights are zero;
        // it then picks an entry uniformly.
        Debug.LogError("Random is error");
        return pList[UnityEngine.Random.Range(0, pList.Count)];
    }

    public static float[] RandomItem(List<float[]> pList, int pProbIndex)
    {
        if (pList == null || pList.Count <= 0)
        {
            Debug.LogError("random list is null or count is 0");
            return null;
        }

        int nProb = 1;
        for (int i = 0; i < pList.Count; i++)
        {
            // Weights are truncated to int, so 2.9 counts as 2 and weights below 1 count as 0.
            nProb += (int)pList[i][pProbIndex];
        }
        int nProbIndex = 0;
        int nRandom = UnityEngine.Random.Range(1, nProb);
        for (int i = 0; i < pList.Count; i++)
        {
            nProbIndex += (int)pList[i][pProbIndex];
            if (nRandom <= nProbIndex)
            {
                return pList[i];
            }
        }
        Debug.LogError("Random is error");
        return pList[UnityEngine.Random.Range(0, pList.Count)];
    }
}
