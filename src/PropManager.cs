/*
 * Static queries over the Prop table: whether an id exists, whether it is usable, firing a missile
 * for missile props, and expanding pack ids into item lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PropManager {

    public static List<PropInfo> PropList;

    /// <summary>
    /// 是否存在道具
    /// </summary>
    /// <param name="pPropId"></param>
    /// <returns></returns>
    public static bool IsExistProp(int pPropId)
    {
        Dictionary<int, Prop> dict = CsvTable<Prop>.GetTable();
        return dict.ContainsKey(pPropId);
    }
    /// <summary>
    /// 是否使用道具
    /// </summary>
    /// <param name="pPropId"></param>
    /// <returns></returns>
    public static bool IsUseProp(int pPropId)
    {
        // Usable means the row's Max column is non-zero.
        return CsvTable<Prop>.GetRow(pPropId).Max == 0 ?  false : true ;
    }
    /// <summary>
    /// 使用道具
    /// </summary>
    /// <param name="pPropId"></param>
    public static void UseProp(int pPropId)
    {
        ComPropType type = (ComPropType)CsvTable<Prop>.GetRow(pPropId).HandleType;
        if (!type.Equals(String.Empty))
        {
            if (type == ComPropType.Missile)
            {
                // Missile props fire from the player car; other types only parse Value as an
                // integer, which throws if Value is not one.
                MissileFire.Instance.FireMissile(FireCar.Player);
            }
            else
            {
                int num = int.Parse(CsvTable<Prop>.GetRow(pPropId).Value);
            }
        }
    }

    /// <summary>
    /// 获取道具包
    /// </summary>
    /// <param name="pPropId"></param>
    /// <returns></returns>
    public static List<PropInfo> GetPack(int pPropId)
    {
        if (IsExistProp(pPropId))
        {
            // PropList is replaced with a new empty list, but the list returned is PackProp's own;
            // null means the id is not in the table.
            PropList = new List<PropInfo>();
            PackProp packProp = new PackProp(pPropId);
            return packProp.GetProp();
        }
        else
        {
            return null;
        }
    }
}
