/*
 * Buys cars and applies the effects of a purchase. Purchase skips owned cars and goes either
 * through the store item or through Bill.Cost with OnPurchased as callback; the BuffEnd event
 * registered in the constructor also leads to OnPurchased. The static helpers give or take back a
 * free car and its price.
 */
using System;
using UnityEngine;

public class CarSell
{
    public static bool isHaveGivenMoney;
    public static bool isHaveBought;
    public CarSell()
    {
        EventManager.RegisterEvent(EventKey.BuffEnd, OnPurchaseSuccess);
    }

    public event Action success;

    private int purchasingCar = -1;

    public void Purchase(int carID)
    {
        CarSave save = Save.GetCarData();
        bool own = save.IsOwn(carID);
        if (own) return;
        purchasingCar = carID;
        Car car = CsvTable<Car>.GetRow(carID);
        int inStoreID = car.InStoreID;
        if (inStoreID > 0)
        {
            UISellHub.Store.Item_buy(inStoreID);
        }
        else
        {
            int id = car.BillID;
            Bill.instance.Cost((MoneyType)car.CostType, car.Cost, OnPurchased, id, args: carID);
        }
    }

    /// <summary>
    /// Only tops the player's money up to the car's cost when the car is not owned; it does not
    /// grant the car.
    /// </summary>
    public static void FreeGiveCarToPlayer(int idCar)
    {
        Car car = CsvTable<Car>.GetRow(idCar);
        CarSave save = Save.GetCarData();
        if (!save.IsOwn(idCar))
        {
            Debug.Log("No the car");
            Save.GetPackData().EarnIfNotEnough((MoneyType)car.CostType, car.Cost);
        }
    }
    /// <summary>
    /// Removes the car's cost by earning a negative amount, without checking whether that money was
    /// given.
    /// </summary>
    public static void TakebackFreeGiveCarMoney(int idCar)
    {
        Car car = CsvTable<Car>.GetRow(idCar);
        CarSave save = Save.GetCarData();
        Save.GetPackData().Earn((MoneyType)car.CostType,-car.Cost);
        Main.LostCurrentAndCoin("引导收回", (MoneyType)car.CostType, car.Cost);
        Debug.Log("Take back money");
    }

    public static void TakebackFreeCar(int idCar)
    {
        Car car = CsvTable<Car>.GetRow(idCar);
        CarSave save = Save.GetCarData();
        if (save.IsOwn(idCar))
        {
            Debug.Log("Take back the car");
            save.RemoveTheCar(idCar);
        }
    }
    /// <summary>
    /// Each flag triggers its own takeback independently.
    /// </summary>
    public static void CheckFreeCarStatus()
    {
        if (isHaveBought)
        {
            TakebackFreeCar(1);
        }
        if(isHaveGivenMoney)
        {
            TakebackFreeGiveCarMoney(1);
            UITechGirl.instance.RemoveDriver(1001);
        }
    }

    void OnPurchaseSuccess(params object[] args)
    {
        OnPurchased(true, args);
    }

    /// <summary>
    /// args[0] must be the car id as a boxed int, which Purchase passes as carID to Bill.Cost.
    /// After granting the car, this records the spending and runs ReturnMoney. It shows the new-car
    /// notice only when nothing was refunded, then marks the save changed.
    /// </summary>
    void OnPurchased(bool isSuccess, params System.Object[] args)
    {
        if (!isSuccess) return;
        int id = (int)args[0];
        Car car = CsvTable<Car>.GetRow(id);
        int mID = car.ModelID;
        Statistics model = CsvTable<Statistics>.GetRow(mID);
        if (model != null)
        {
            UIseLoader.SendTongJi(model.EventKey);
        }
        Save.GetCarData().Own(id);
        if (success != null) success();
        Main.LostCurrentAndCoin("车辆购买", (MoneyType)car.CostType, car.Cost);
        Main.SetConsumeTimes("车辆购买");
        bool fnshed = CarGlobal.ReturnMoney(id);
        if (!fnshed)
        {
            string _name = car.Name;
            PopNotity.instance.Pop(1, MulLan.GetText(_name));
        }
        //发玩家获得新赛车 
        GameAnalyzeLM.Instance.SetUserHasCarCount(id);
        //玩家赛车首次强化
        GameAnalyzeLM.Instance.SetUserEnhanceCarLevelCount(id, 0);
        //玩家调整赛车首次星级
        GameAnalyzeLM.Instance.SetUserCarStarLevelCount(id,0);
        purchasingCar = -1;
        SaveCheck.Changed();
    }
}
