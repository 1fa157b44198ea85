/*
 * Keeps the player's car save data: an OwnCar entry per car id, stored under a string key in the
 * inherited owns map, plus an owned-car count, the selected car, tutorial progress and fragment
 * counts. Init fills owns with an unowned entry for every car whose table row is shown, then
 * grants car 7 when nothing is owned. Own, Evolution and RemoveTheCar change ownership and raise
 * the matching events. Gaining or evolving a car goes on to UnlockPJAndWeapon, which unlocks a
 * weapon for the car's level and then passes that level to TaskDispose.UpgradeCarLevel.
 */
using System;
using System.Collections.Generic;

public class CarSave : UnlockAndSave<OwnCar>
{
    public int maxAchieves;//在一局内达成极限指标的种类数
    public int jieLi = -1; // 是否是首次解锁， -1 为默认
    public List<int> unlockedFuncs;//记录已解锁的功能

    public int trialStep;//记录试驾赛新手引导的分段
    public int failTimesInRace;//记录新手引导赛中玩家输的次数

    public event Action ownsChanged;//用于通知订阅者 拥有的车辆已发生变化
    public event Action ownsChangedDisappear;//拥有的车辆已发生变化！“去掉拥有枪状态”的一种
    public event Action ownNewWeapon; //拥有了新的武器

    public Dictionary<string, int> frags;//记录合成碎片的数量

    private Own temp;

    /// <summary>
    /// Own raises this count and RemoveTheCar lowers it, each only when status actually changes;
    /// SetDefaultCar overwrites it with 1.
    /// </summary>
    public int ownCount { get; set; }

    public override void Init()
    {
        base.Init();
        unlockedFuncs = new List<int>();
        var cars = CsvTable<Car>.GetTable();
        foreach (var car in cars)
        {
            if (car.Value.IsShow)
            {
                // Every lookup converts the int id with ToString, so keys must stay in that form.
                // New entries start at level 1 with status false and star 0.
                var id = car.Key.ToString();
                //添加到数据区
                owns.Add(id, new OwnCar(car.Key, 1, false, 0));
            }

        }
        // Runs after owns is filled, because Own(7) only acts on an entry that already exists.
        SetDefaultCar();
        frags = new Dictionary<string, int>();
    }
    /// <summary>
    /// 设置默认车辆
    /// </summary>
    private void SetDefaultCar()
    {
        // Acts only on a save with nothing owned: Own(7) may raise the count, then the count is
        // set to exactly 1 and car 7 becomes selected.
        if (!isHaveMoreThanOneCar())
        {
            Own(7);
            ownCount = 1;

			//Save中保存车辆基本信息
			selected = 7;
        }
    }
    /// <summary>
    /// 获得新车
    /// </summary>
    /// <param name="id"></param>
    public override void Own(int id)
    {
        var idStr = id.ToString();

        OwnCar find;
        // Ids with no entry, and cars already owned, are ignored, so the count rises and events
        // fire only on a real change.
        if (owns.TryGetValue(idStr,out find))
        {
            if (!find.status)
            {
                find.status = true;
                ownCount++;
                if (ownsChanged != null)
                {
                    ownsChanged();
                }

                //解锁泡椒和武器
                UnlockPJAndWeapon(id);
            }
        }
    }

    //判断拥有车辆数是否大于0
    public bool isHaveMoreThanOneCar()
    {
        // True when at least one car is owned, that is when ownCount is 1 or more.
        if (ownCount > 0) return true;
        return false;
    }

    public void RemoveTheCar(int idCar)
    {
        var get = CsvTable<Car>.GetRow(idCar);
        // Ids missing from the Car table return here before owns is touched.
        if (get == null) return;
        var idStr = idCar.ToString();
        OwnCar find;
        if (owns.TryGetValue(idStr, out find))
        {
            if (find.status)
            {
                find.status = false;
                ownCount--;
            }
            // Raised whenever the entry exists, even if the car was already unowned and nothing
            // changed.
            if (ownsChangedDisappear != null)
            {
                ownsChangedDisappear();
            }

        }
    }
    /// <summary>
    /// 解锁泡椒和武器
    /// </summary>
    public void UnlockPJAndWeapon(int ownedCarID)
    {
        //解锁武器，获得等级对应的武器id
        int level = CsvTable<Car>.GetRow(ownedCarID).Level;
        // The car's table Level is cast to CarLevel. The ownNewWeapon event fires only when
        // UnlockWeapon reports a new unlock, while UpgradeTask runs in either case.
        bool isUnlock = WeaponManager.Instance.UnlockWeapon((CarLevel)level);
        if (isUnlock && ownNewWeapon != null )
            ownNewWeapon();//新解锁的武器事件

        UpgradeTask(ownedCarID);
    }

    /// <summary>
    /// 升级新车任务
    /// </summary>
    public void UpgradeTask(int ownedCarID)
    {
        int level = CsvTable<Car>.GetRow(ownedCarID).Level;
        TaskDispose.UpgradeCarLevel(level);
    }

    public override bool IsOwn(int id)
    {
        var car = FindOwn(id);
        if (car == null) return false;
        return car.status;
    }

    //进化车辆
    public void Evolution(int beforeID, int afterID)
    {
        var idStr = beforeID.ToString();
        // The indexer needs beforeID to be present. The new entry is owned, keeps the old star,
        // and holds the same improves map and pjs array objects as the old one rather than copies.
        var before = owns[idStr];
        var star = before.star;
        //添加零件数据
        OwnCar after = new OwnCar(afterID, 1, true, star);
        after.improves = before.improves;
        after.pjs = before.pjs;
        after.isExtraPartVisible = before.isExtraPartVisible;
        var success = owns.Remove(idStr);
        if (!success) UnityEngine.Debug.Log("未拥有车： " + beforeID);
        idStr = afterID.ToString();
        // Dictionary.Add needs afterID to be absent from owns.
        owns.Add(idStr, after);

        //将玩家已选定的车也进化
        if (selected == beforeID) selected = afterID;

        if (ownsChanged != null)
        {
            ownsChanged();
        }

        UnlockPJAndWeapon(afterID);
    }

    //记录玩家是否已达到游戏的极限指标，如果是，则较上次而言，为新增加的额定的游戏币
    public void Record(int id, int lv, bool isMax)
    {
        // temp holds the last entry used, so repeated calls for the same id skip the lookup; a
        // different id reloads it from owns.
        if (temp == null || temp.id != id)
        {
            var idStr = id.ToString();
            temp = owns[idStr];
        }

        temp.id = id;
        temp.lv = lv;
        if (isMax)
        {
            // Counts every call with isMax true, so reporting the same car twice adds two.
            maxAchieves++;
        }
    }

    //试驾赛新手引导的处理
    public void RecordTrial(int trialStep, int failTimes)
    {
        this.trialStep = trialStep;
        this.failTimesInRace = failTimes;
    }

    /// <summary>
    /// 获得指定对象的合成碎片数，id为要获得碎片的对象id
    /// </summary>
    public int GetComposeFrags(int id)
    {
        var idStr = id.ToString();

        // Reading an unknown id inserts it with 0, so a read can also grow frags.
        if (frags.ContainsKey(idStr))
        {
            return frags[idStr];
        }
        frags.Add(idStr, 0);
        return 0;
    }
    /// <summary>
    /// 获得合成碎片，id为要获得碎片的对象id
    /// </summary>
    public void OwnComposeFrags(int id, int count)
    {

        var idStr = id.ToString();
        // The count is added to the current total, which starts from 0 for a new id; a negative
        // count lowers it.
        if (!frags.ContainsKey(idStr))
        {
            frags.Add(idStr, 0);
        }
        frags[idStr] += count;
    }
}
