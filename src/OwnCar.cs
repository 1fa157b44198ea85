/*
 * Save data for one car, with its four pepper slots (PJStatus) and the property bonuses gained
 * from equipped items. InitPJs must fill the slots before EquipPJ is called. EquipPJ merges each
 * equipped item's properties into improves, keyed by property id.
 */
using System.Collections.Generic;

public class PJStatus
{ 
    public int id;
    public bool Equiped;
    public PJStatus()
    {
        id = -1;
    }
    public PJStatus(int id, bool Equiped = false)
    {
        this.id = id;
        this.Equiped = Equiped;
    }
}

/// <summary>
/// 已拥有的车存档数据
/// </summary>
public class OwnCar : Own
{
    public bool status;//status为true时是黄金车
    public int star;//车辆星级

    public PJStatus[] pjs;//泡椒装备状况
    //泡椒的属性加成
    public Dictionary<string, PJChildProperty> improves;
    //是否特殊零件已装备上，也是是否显示替换后的零件
    public bool isExtraPartVisible;

    public OwnCar() { }
    public OwnCar(int id, int lv, bool status ,int star=0) : base(id,lv)
    {
        this.status = status;
        this.star = star;

        improves = new Dictionary<string, PJChildProperty>(8);
        // Slots stay null until InitPJs fills them.
        pjs = new PJStatus[4];
    }

    public void EquipPJ(int index)
    {
        // The Equiped flag is not checked first, so equipping the same slot again adds its
        // properties a second time.
        pjs[index].Equiped = true;
        int pjID = pjs[index].id;
        //获取该类型泡椒关联的属性列表
        PJChildProperty[] childs = PjPropertyAnalysis.Get(pjID);
        foreach (var child in childs)
        {
            var key = child.pID.ToString();
            // A property id already present is combined through DieJia; a new id stores the child
            // object itself.
            if (improves.ContainsKey(key))
            {
                //叠加
                improves[key].DieJia(child);
            }
            else
            {
                improves.Add(key, child);
            }
        }
    }

    public void InitPJs(int[] ids)
    {
        for (int i = 0; i < pjs.Length; i++)
        {
            // ids needs at least four values, one per slot.
            pjs[i] = new PJStatus(ids[i]);
        }
    }

}
