/*
 * Holds one weapon level's settings, which SetWeaponSpec fills and the getters only read. Most
 * values are stored as given; the star and cost arguments are semicolon-separated strings split
 * into two numbers each. Elsewhere in this code the specs are looked up by weapon id and level.
 * The weapon classes read the ammunition and model ids, save data reads level 1's unlock flag and
 * car level, and the select panel sums costs across levels.
 */
using System;
using System.Globalization;
using UnityEngine;

public class WeaponSpec
{
    int level;
    WeaponType type;
    WeaponClass weaponClass;
    int nameId;
    int modelId;
    int ammunitionId;

    /// <summary>
    /// 改造子弹id
    /// </summary>
    int transAmmunitionId;

    int desId;
    bool unlock;
    float attackLev;
    float shootLev;
    int upgradeModlev;
    int upgradeSpecLev;
    MoneyType costType;
    int cost;
    CarLevel carLevel;

    public WeaponSpec() { }

    /// <summary>
    /// 设定武器属性
    /// </summary>
    /// <param name="level">等级</param>
    /// <param name="type">类型</param>
    /// <param name="nameId">名字ID</param>
    /// <param name="modelId">模型id</param>
    /// <param name="ammunitionId">弹药id</param>
    /// <param name="unlock">是否解锁</param>
    /// <param name="upgradeModlev">需要升模型等级</param>
    /// <param name="upgradeSpecLev">需要升规格等级</param>
    public void SetWeaponSpec(int level, 
                              WeaponType type,
                              WeaponClass weaponClass, 
        int nameId, 
        int modelId, 
        int ammunitionId,
        int transAmmunitionId,
        int desId, 
        bool unlock, 
        string star,
        int upgradeModlev, 
        int upgradeSpecLev, 
        string cost,
        CarLevel carLevel)
    {
        this.level = level;
        this.type = type;
        this.weaponClass = weaponClass;
        this.nameId = nameId;
        this.modelId = modelId;
        this.ammunitionId = ammunitionId;
        this.transAmmunitionId = transAmmunitionId;
        this.desId = desId;
        this.unlock = unlock;
        // star is "attack;shoot": "1.5;2" gives attackLev 1.5 and shootLev 2, and a string without
        // ';' leaves both 0. The invariant culture keeps '.' as the decimal mark on any device
        // locale.
        string[] star_list = star.Split(';');
        if(star_list.Length == 1)
        {
            this.attackLev = 0;
            this.shootLev = 0;
        }
        else
        {
            this.attackLev = float.Parse(star_list[0], CultureInfo.InvariantCulture);
            this.shootLev = float.Parse(star_list[1], CultureInfo.InvariantCulture);
        }
        this.upgradeModlev = upgradeModlev;
        this.upgradeSpecLev = upgradeSpecLev;
        // cost is "type;amount" with the type as the MoneyType number; without ';' the level is
        // free, costing 0 coins. Values after the second one are ignored here and in star.
        string[] cost_list = cost.Split(';');
        if (cost_list.Length == 1)
        {
            this.costType = MoneyType.Coin;
            this.cost = 0;
        }
        else
        {
            this.costType = (MoneyType)int.Parse(cost_list[0]);
            this.cost = int.Parse(cost_list[1]);
        }
        this.carLevel = carLevel;
    }

    public int GetLevel()
    {
        return this.level;
    }

    /// <summary>
    /// This hides object.GetType: called on a WeaponSpec-typed reference it returns the WeaponType,
    /// but through an object reference it still returns the System.Type.
    /// </summary>
    public WeaponType GetType()
    {
        return this.type;
    }

    public WeaponClass GetClass()
    {
        return this.weaponClass;
    }

    public int GetNameId()
    {
        return nameId;
    }

    public int GetModelId()
    {
        return modelId;
    }

    public int GetAmmunitionId()
    {
        return ammunitionId;
    }

    public int GetTransAmmunitionId()
    {
        return transAmmunitionId;
    }

    public int GetDesId()
    {
        return desId;
    }

    public bool GetUnlock()
    {
        return unlock;
    }

    public float GetAttackLev()
    {
        return this.attackLev;
    }

    public float GetShootLev()
    {
        return this.shootLev;
    }

    public int GetUpgradeModlev()
    {
        return this.upgradeModlev;
    }

    public int GetUpgradeSpecLev()
    {
        return this.upgradeSpecLev;
    }

    public MoneyType GetCostType()
    {
        return this.costType;
    }

    public int GetCost()
    {
        return this.cost;
    }

    public CarLevel GetCarLevel()
    {
        return this.carLevel;
    }

    /// <summary>
    /// Returns a memberwise copy of every field.
    /// </summary>
    public object Clone()
    {
        return this.MemberwiseClone();
    }
}
