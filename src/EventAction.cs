/*
 * Builds the actions for one buff id from the Buff table's ActionIds and Values arrays, then runs
 * them all in Excute. SetAction must be called before Excute, or the map is empty and Excute does
 * nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class EventAction
{
    int m_iId;

    Dictionary<int, CAction> m_mapAction;
    public EventAction(int id)
    {
        m_mapAction = new Dictionary<int, CAction>();
        m_iId = id;
    }

    public int Id{
        get{
            return m_iId;
        }
    }

    public void SetAction()
    {
        // The two arrays are read in parallel by index, so Values needs at least as many entries
        // as ActionIds.
        int[] actionArray = CsvTable<Buff>.GetRow(m_iId).ActionIds;
        float[] valueArray = CsvTable<Buff>.GetRow(m_iId).Values;
        CAction ca = null;
        for(int i=0;i<actionArray.Length;i++)
        {
            ca = null;
            // An id with no case here, such as 106, leaves ca null and the entry is skipped.
            switch (actionArray[i])
            {
                case 101:
                    ca = new CMoveSpeed(actionArray[i]);
                    break;
                case 102:
                    ca = new CMaxSpeed(actionArray[i]);
                    break;
                case 103:
                    ca = new CAccelerate(actionArray[i]);
                    break;
                case 104:
                    ca = new CTurnSpeed(actionArray[i]);
                    break;
                case 105:
                    ca = new CImpact(actionArray[i]);
                    break;
                case 109:
                    ca = new CPerMoveSpeed(actionArray[i]);
                    break;
                case 110:
                    ca = new CPerMaxSpeed(actionArray[i]);
                    break;
                case 111:
                    ca = new CPerAccelerate(actionArray[i]);
                    break;
                case 112:
                    ca = new CPerTurnSpeed(actionArray[i]);
                    break;
                case 113:
                    ca = new CPerImpact(actionArray[i]);
                    break;
                //other action
                case 201:
                    ca = new COil(actionArray[i]);
                    break;
                case 202:
                    ca = new CNitrogen(actionArray[i]);
                    break;
            }
            if(ca != null)
            {
                ca.SetValue(valueArray[i]);
                // This is keyed by action id, so the same id twice in one row, or a second
                // SetAction call on the same instance, throws ArgumentException.
                m_mapAction.Add(actionArray[i], ca);
            }
        }
    }

    public void Excute()
    {
        // Dictionary order is not guaranteed. The stat actions only add, so their totals do not
        // depend on it.
        foreach(var pair in m_mapAction)
        {
            CAction ca = pair.Value;
            if(ca != null)
                ca.Excute();
        }
    }
}
