/*
 * Maps six lanes, ids 0 to 5, to lane-centre x coordinates spaced 3 apart from -7.5 to 7.5, and
 * maps an x coordinate back to a lane. It also picks random lanes as target arrays of one, two or
 * three ids. The instance is created eagerly in a static field and reached through GetSingleton.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoadPosManager
{
    private RoadPosManager()
    {
        roadPosXDict = new Dictionary<int, float>();
        roadPosXDict.Add(0, -7.5f);
        roadPosXDict.Add(1, -4.5f);
        roadPosXDict.Add(2, -1.5f);
        roadPosXDict.Add(3, 1.5f);
        roadPosXDict.Add(4, 4.5f);
        roadPosXDict.Add(5, 7.5f);
    }

    private static RoadPosManager singleton = new RoadPosManager();

    public static RoadPosManager GetSingleton()
    {
        return singleton;
    }

    public float GetRoadPosX(int roadId)
    {
        // Out-of-range ids are clamped: -2 gives -7.5 and 9 gives 7.5.
        if (roadId >= 5)
        {
            return roadPosXDict[5];
        }
        if (roadId <= 0)
        {
            return roadPosXDict[0];
        }
        return roadPosXDict[roadId];
    }

    public int GetRoadId(float posX)
    {
        return 0;
    }

    private Dictionary<int, float> roadPosXDict;

    public Dictionary<int, float> RoadPosXDict
    {
        get
        {
            return roadPosXDict;
        }
    }

    /// <summary>
    /// 获取战车所在的车道
    /// </summary>
    /// <returns></returns>
    public int GetPlayerLane()
    {
        int lane = 0;
        float x = PlayerManager.GetPlayer().CarBody.transform.localPosition.x;

        // Lane borders lie halfway between centres at -6, -3, 0, 3 and 6, and each border belongs
        // to the lower lane: x = 0 gives lane 2, x = 0.1 gives lane 3.
        if (x <= -6)
        {
            lane = 0;
        }
        else if (x > -6 && x <= -3)
        {
            lane = 1;
        }
        else if (x > -3 && x <= 0)
        {
            lane = 2;
        }
        else if (x > 0 && x <= 3)
        {
            lane = 3;
        }
        else if (x > 3 && x <= 6)
        {
            lane = 4;
        }
        else if (x > 6)
        {
            lane = 5;
        }

        return lane;
    }


    /// <summary>
    /// 根据x轴坐标判断车辆所处的车道
    /// </summary>
    /// <param name="x"></param>
    /// <returns></returns>
    public int Getlane(float x)
    {
        int lane = 0;

        // Same bucketing as GetPlayerLane for any x; NaN matches no branch and yields lane 0.
        if (x <= -6)
        {
            lane = 0;
        }
        else if (x > -6 && x <= -3)
        {
            lane = 1;
        }
        else if (x > -3 && x <= 0)
        {
            lane = 2;
        }
        else if (x > 0 && x <= 3)
        {
            lane = 3;
        }
        else if (x > 3 && x <= 6)
        {
            lane = 4;
        }
        else if (x > 6)
        {
            lane = 5;
        }

        return lane;
    }



    public int[] GetTargetArray(int num)
    {
        // Only 1, 2 and 3 have their own picker; any other count returns a single lane.
        switch (num)
        {
            case 1:
                return GetOneTarget();

            case 2:
                return GetTwoTarget();

            case 3:
                return GetThreeTarget();

            default:
                return GetOneTarget();
        }
    }


    private int[] GetOneTarget()
    {
        int[] laneId = new int[1];
        //随机选择车道Id[0-5](0-5闭区间)
        laneId[0] = Random.Range(0, 6);

        return laneId;

    }

    private int[] GetTwoTarget()
    {

        int[] laneId = new int[2];

        // Pairs a random lane with the lane two away; every lane from 0 to 5 has at least one such
        // partner, so both slots are always filled, in ascending order.
        int tmp = Random.Range(0, 6);
        int tmpL = tmp - 2;
        int tmpH = tmp + 2;

        // Example: tmp 1 has no lane -1, so it pairs with 3 to give {1, 3}; tmp 3 has both 1 and
        // 5, so a coin flip picks {1, 3} or {3, 5}.
        if (roadPosXDict.ContainsKey(tmpL) && !roadPosXDict.ContainsKey(tmpH))
        {
            laneId[0] = tmpL;
            laneId[1] = tmp;
        }
        else if (!roadPosXDict.ContainsKey(tmpL) && roadPosXDict.ContainsKey(tmpH))
        {
            laneId[0] = tmp;
            laneId[1] = tmpH;
        }
        else if (roadPosXDict.ContainsKey(tmpL) && roadPosXDict.ContainsKey(tmpH))
        {
            int num = Random.Range(0, 2);
            if (num == 0)
            {
                laneId[0] = tmpL;
                laneId[1] = tmp;
            }
            else
            {
                laneId[0] = tmp;
                laneId[1] = tmpH;
            }
        }

        return laneId;
    }

    private int[] GetThreeTarget()
    {
        int[] laneId = new int[3];

        List<int> list = new List<int>();

        System.Random v = new System.Random();
        string strValue = string.Empty;

        for (int i = 0; i < 3; )
        {
            // Next(0, 5) yields 0 to 4, so lane 5 is never among the three.
            int temp = v.Next(0, 5);
            // The values are single digits, so the substring test on strValue works as a duplicate
            // check; the loop repeats until three distinct lanes are drawn.
            if (strValue.IndexOf(temp.ToString()) < 0)
            {
                strValue += temp.ToString();
                list.Add(temp);
                ++i;
            }
        }

        // Sorted so the result is in ascending lane order.
        list.Sort();

        for (int i = 0; i < 3; i++)
        {
            laneId[i] = list[i];
        }

        return laneId;
    }

    /// <summary>
    /// 随机获取一个车道的坐标
    /// </summary>
    /// <returns></returns>
    public float GetRandPos()
    {
        // Unity's integer Random.Range excludes the upper bound, so any of the six lanes 0 to 5
        // can be returned.
        int random = Random.Range(0, 6);
        return RoadPosXDict[random];
    }
}
