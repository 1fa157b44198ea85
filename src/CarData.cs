/*
 * Chooses a random car for a given speed. On first use the singleton parses Config.CarLevelSpeed
 * into level speed ranges and groups every Car row from the CSV table by its Level. GetRandomCar
 * then collects the levels whose inclusive range contains the speed, picks one at random and
 * returns a random car of that level.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// One parsed entry of Config.CarLevelSpeed: a level number with its inclusive minimum and maximum
/// speed.
/// </summary>
class CarDataLevel
{

    public int carLevel;
    public int minSpeed;
    public int maxSpeed;
    public CarDataLevel()
    {

    }

}

public class CarData
{
    //用汽车速度读取汽车等级
    Dictionary<int, CarDataLevel> m_CarDataDict = null;

    //读取车辆等级对应的数据按照列
    Dictionary<int, List<Car>> m_CarRowDict = null;

    private static CarData m_Instance;

    private CarData()
    {
        m_CarDataDict = new Dictionary<int, CarDataLevel>();
        // The string is read as entries separated by ';', each "level:min,max"; for example
        // "1:0,60;2:50,120" gives level 1 for speeds 0–60 and level 2 for 50–120.
        string[] cells = Config.CarLevelSpeed.Split(';');

        //获取汽车等级数据
        foreach (string cs in cells)
        {
            string[] csCell = cs.Split(':');
            string[] value = csCell[1].Split(',');

            CarDataLevel cd = new CarDataLevel();
            // A field that fails to parse is left at 0, since TryParse sets its out value to 0 on
            // failure.
            int.TryParse(csCell[0], out cd.carLevel);
            int.TryParse(value[0], out cd.minSpeed);
            int.TryParse(value[1], out cd.maxSpeed);

            // Add throws on a repeated level number, so each level may appear only once in the
            // config.
            m_CarDataDict.Add(cd.carLevel, cd);
        }

        //获取所有汽车数据按照列
        {
            List<Car> carList = null;
            m_CarRowDict = new Dictionary<int, List<Car>>();

            foreach (Car ca in CsvTable<Car>.GetTable().Values)
            {
                if (!m_CarRowDict.TryGetValue(ca.Level, out carList))
                {
                    carList = new List<Car>();
                    m_CarRowDict.Add(ca.Level, carList);
                }

                carList.Add(ca);
            }
        }
    }


    /// <summary>
    /// Config and the Car table must be ready before the first GetRandomCar call, because that call
    /// builds the singleton.
    /// </summary>
    private static CarData Instance()
    {
        if (m_Instance == null)
        {
            m_Instance = new CarData();
        }

        return m_Instance;
    }


    public static Car GetRandomCar(int pSpeed)
    {

        return Instance()._GetRandomCar(pSpeed);
    }


    /// <summary>
    /// 获取符合现在速度下的列表
    /// </summary>
    /// <param name="pSpeed"></param>
    /// <returns></returns>
    private Car _GetRandomCar(int pSpeed)
    {
        List<int> pCarLevel = new List<int>();

        foreach (CarDataLevel cds in m_CarDataDict.Values)
        {
            // Ranges may overlap: with the example config a speed of 55 matches both levels, and
            // one of them is then picked at random.
            if (pSpeed >= cds.minSpeed && pSpeed <= cds.maxSpeed)
            {
                pCarLevel.Add(cds.carLevel);
            }
        }
        if (pCarLevel.Count <= 0)
        {
            Debug.Log("car speed not fit of car level");
            // With no matching range, a random integer from 0 to one less than the number of
            // levels is used as the level.
            pCarLevel.Add(Random.Range(0, m_CarDataDict.Count));
        }

        int retLevel = pCarLevel[Random.Range(0, pCarLevel.Count)];

        List<Car> pCars = null;
        if (!m_CarRowDict.TryGetValue(retLevel, out pCars))
        {
            Debug.LogError("can not find car level of " + retLevel);
            // A level with no cars falls back to the level 1 list; the indexer throws if there are
            // no level 1 rows either.
            pCars = m_CarRowDict[1];
        }

        // The integer overload of Random.Range excludes its upper bound, so the index always lies
        // within the list.
        return pCars[Random.Range(0, pCars.Count)];
    }

}
