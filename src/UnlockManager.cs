/*
 * Singleton that sets up one UnlockSearch for cars and one for girls. Init subscribes each
 * search's justUnlock event to OnNotifyUnlock with its kind. It then loads every row of the Car or
 * TechGirl table with its Unlock value. Unlock runs Check on both searches.
 */
using UnityEngine;

/// <summary>
/// Unlock part items by player's opration, these items includes car, girl, and so on.
/// </summary>
public class UnlockManager: ManagerBase
{
    public static UnlockManager instance = new UnlockManager();
    public UnlockSearch[] searchs;

    /// <summary>
    /// car and girl index searchs directly, so they are valid only after Init.
    /// </summary>
    public static UnlockSearch car { get { return instance.searchs [0]; } }
    public static UnlockSearch girl { get { return instance.searchs [1]; } }

    public override void Init()
    {
        base.Init();

        searchs = new UnlockSearch[2];

        InitCar();
        InitGirl();
    }

    void InitCar()
    {
        searchs [0] = new UnlockSearch();

        searchs [0].justUnlock += (id) =>
            {
                OnNotifyUnlock("car", id);
            };

        var table = CsvTable<Car>.GetTable();
        foreach (var item in table)
        {
            car.Load(item.Key, item.Value.Unlock);
        }
    }

    void InitGirl()
    {
        searchs [1] = new UnlockSearch();

        searchs [1].justUnlock += (id) =>
            {
                OnNotifyUnlock("girl", id);
            };
        var table = CsvTable<TechGirl>.GetTable();
        foreach (var item in table)
        {
            girl.Load(item.Key, item.Value.Unlock);
        }
    }

    void OnNotifyUnlock(string name, int id)
    {
    }

    public void Unlock()
    {
        foreach (var item in searchs)
        {
            item.Check();
        }
    }
}
