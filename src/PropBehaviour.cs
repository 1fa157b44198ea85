/*
 * Serves as the base behaviour for a prop. SetProp fills Value, an integer Prop and CanAttract
 * from the prop table row of PropId, and Recycle returns the object to the pool under model Id and
 * pool Index.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class PropBehaviour : IAttract
{
    public int Id;
    public int Index;
    public int PropId;
    public string Value;
    public int Prop;
    public Dictionary<int, int> Probality;
    public bool CanAttract;

    public abstract void Reset();

    public virtual void SetProp()
    {
        Value = CsvTable<CSVProp>.GetRow(PropId).Value;
        // An empty or non-integer Value leaves Prop at 0.
        if (string.IsNullOrEmpty(Value))
        {
            Prop = 0;
        }
        else if (!int.TryParse(Value, out Prop))
        {
            Prop = 0;
        }
        CanAttract = CsvTable<CSVProp>.GetRow(PropId).CanAttract;
    }

    public virtual void Recycle()
    {
        ObjectPoolManger.GetInstance().RecyleObj(Id, Index, PropGroupMgr.Instance.GetRecycleGroup());
    }
}
