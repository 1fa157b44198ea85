/*
 * Handles random-box props, treating triggers, attraction and finishing as the normal prop does.
 * Its SetProp reads the table Value as weighted prop ids and draws Prop from them. Reset calls
 * SetProp, so each recycle draws again.
 */
using UnityEngine;
using System.Collections.Generic;

public class RandomBoxBehaviour : PropBehaviour
{
    public override void OnTriggerEnter(Collider pCollision)
    {
        if(CanAttract)
            base.OnTriggerEnter(pCollision);
    }

    public override void Attract()
    {
        if (this.gameObject.activeSelf)
        {
            base.Attract();
        }
    }
    public override void OnFinish()
    {
        base.OnFinish();
        if (!BuffManager.Instnace.isMagnet)
        {
            Recycle();
        }
    }
    public override void OnStop()
    {
        base.OnStop();
    }

    public override void SetProp()
    {
        Value = CsvTable<CSVProp>.GetRow(PropId).Value;
        Probality = new Dictionary<int, int>();
        // Value holds id:weight pairs split by ';'. For example, "3:20;5:80" gives 3 one time in
        // five. Empty pieces and pieces without exactly one ':' are skipped.
        string[] ss = Value.Split(';');
        for (int i = 0; i < ss.Length; i++)
        {
            if (!ss[i].Equals(string.Empty))
            {
                string[] single = ss[i].Split(':');
                if (single.Length == 2)
                {
                    Probality.Add(int.Parse(single[0]), int.Parse(single[1]));
                }
            }
        }
        Prop = ProbabilityTool.GetInt(Probality);
        CanAttract = CsvTable<CSVProp>.GetRow(PropId).CanAttract;
        m_PropCollider = this.gameObject.GetComponent<SphereCollider>();

    }


    public override void Recycle()
    {
        Reset();
        base.Recycle();
        OnStop();
    }
    public override void Reset()
    {
        SetProp();
        if (m_PropCollider)
        {
            m_PropCollider.enabled = true;
        }
    }
}
