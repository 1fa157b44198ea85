/*
 * Chooses lateral lane offsets for props: six lanes 3 units apart centred on the road, random
 * single lanes, and per-prop offset arrays for piles and special layouts. Callers add each offset
 * along the road point's right vector.
 */
using System.Collections.Generic;
using UnityEngine;

public class PropDispose
{
    /// <summary>
    /// Copied from Config once, when the class is first used.
    /// </summary>
    public static float CoinLen = Config.CoinLen;
    public static float LaneDis = 3f;

    private static Dictionary<int, float> m_LaneMaps = new Dictionary<int, float>()
    {
        { 0, -7.5f }, 
        { 1, -4.5f }, 
        { 2, -1.5f }, 
        { 3, 1.5f }, 
        { 4, 4.5f }, 
        { 5, 7.5f } 
    };

    public static float GetLane()
    {
       int i = Random.Range(0, 6);
       return m_LaneMaps[i];
    }

    public static float GetLane(int min, int max)
    {
        // max is exclusive, so GetLane(1, 5) returns one of the four inner lanes.
        int i = Random.Range(min, max);
        return m_LaneMaps[i];
    }

    /// <summary>
    /// 获取牌位车道
    /// </summary>
    /// <param name="count">牌位数量</param>
    public static float[] GetPlace(int count)
    {
        float[] placeArray = new float[count];

        // Five props share one lane. Any other count alternates between two lanes in blocks of 2
        // or 5, with each block size equally likely.
        if (count == 5)
        {
            float lane = GetLane();
            for (int i = 0; i < placeArray.Length; i++)
            {
                placeArray[i] = lane;
            }
        }
        else
        {
            int r = Random.Range(0, 2);
            if (r == 0)
            {
                placeArray = GetMultiLane(2, placeArray);
            }
            else
            {
                placeArray = GetMultiLane(5, placeArray);
            }
        }

        return placeArray;
    }

    public static float[] GetPlace(int specialId, int row)
    {
        float[] placeArray;
        switch (specialId)
        {
            case 1:
                placeArray = new float[3];
                // Lanes 1 to 4 keep the three offsets, half a lane apart, between -6 and 6.
                int lanePos1 = Random.Range(1, 5);
                float lane1 = m_LaneMaps[lanePos1];
                for (int i = 0; i < placeArray.Length; i++)
                {
                    // For example, lane 1 (-4.5) gives -6, -4.5 and -3.
                    int placePos = i % 3;
                    if (placePos == 0)
                    {
                        placeArray[i] = lane1 - LaneDis / 2;
                    }
                    else if (placePos == 1)
                    {
                        placeArray[i] = lane1;
                    }
                    else if (placePos == 2)
                    {
                        placeArray[i] = lane1 + LaneDis / 2;
                    }
                }
                return placeArray;
            case 2:
                placeArray = new float[2];
                // Lanes 2 and 3 have a neighbour on both sides, so the second prop goes one lane
                // left or right. For example, lane 2 (-1.5) gives -1.5, then -4.5 or 1.5.
                int lanePos2 = Random.Range(2, 4);
                float lane2 = m_LaneMaps[lanePos2];
                for (int i = 0; i < placeArray.Length; i++)
                {
                    int placePos = i % 2;
                    if (placePos == 0)
                    {
                        placeArray[i] = lane2;
                    }
                    else
                    {
                        int random = Random.Range(0, 2);
                        if (random == 0)
                        {
                            placeArray[i] = m_LaneMaps[lanePos2 + 1];
                        }
                        else
                        {
                            placeArray[i] = m_LaneMaps[lanePos2 - 1];
                        }
                    }
                }
                return placeArray;
            case 3:
                placeArray = new float[] { -6f, -4.5f, -3f, 3f, 4.5f, 6 };
                return placeArray;
            case 4:
                placeArray = new float[] {-4.5f, -1.5f, 1.5f, 4.5f};
                return placeArray;
            case 5:
                placeArray = new float[2];
                for (int i = 0; i < placeArray.Length; i++)
                {
                    int placePos = i % 2;
                    if (placePos == 0)
                    {
                        // These are the outermost lanes, -7.5 and 7.5.
                        placeArray[i] = m_LaneMaps[0];
                    }
                    else if (placePos == 1)
                    {
                        placeArray[i] = m_LaneMaps[5];
                    }
                }
                return placeArray;
            default:
                // Unknown ids give null.
                return null;
        }
    }

    static private float[] GetMultiLane(int p, float[] placeArray)
    {
        // The main lane is one of 1 to 4, so lanePos + lr, with lr from -1 to 1, stays in the map.
        // pLane equals lane when lr is 0.
        int lanePos = Random.Range(1, 5);
        float lane = m_LaneMaps[lanePos];
        int lr = Random.Range(-1, 2);
        float pLane = m_LaneMaps[lanePos + lr];
        int flag = -1;

        for (int i = 0; i < placeArray.Length; i++)
        {
            // flag flips at each multiple of p, starting at 1. For example, p 2 over 6 props gives
            // lane, lane, pLane, pLane, lane, lane, and p 5 over 4 props gives lane for all.
            if (i % p == 0)
            {
                flag *= -1;
            }

            if (flag == 1)
            {
                placeArray[i] = lane;
            }
            else
            {
                placeArray[i] = pLane;
            }
        }
        return placeArray;
    }
}
