/*
 * Handles a random item box. In race levels it picks a weighted random prop from one of two pools,
 * chosen by whether the player is ahead of a random NPC. It then either applies that prop as a
 * buff or sends it out as an event. In other level types it applies the box's own buff.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 随机道具箱子
/// </summary>
public class RangeBoxEffect : IPropEffect
{
    /// <summary>
    /// Maps prop id to weight for the pool used when the player is ahead. It is rebuilt by
    /// SetValue.
    /// </summary>
    Dictionary<int, int> m_mapPlayerleadProp = null;         //处在超车里道具随机库
    Dictionary<int, int> m_mapPlayerBehindProp = null;     //处在后方里道具随机库
    /// <summary>
    /// Maps prop id to a flag: true means the prop is applied as a buff directly, and false means
    /// it is sent through the PropInJinJi event.
    /// </summary>
    Dictionary<int, bool> m_mapPropIsBuff = null;
    public void Excute(GameObject prop)
    {
        // Without a current level, the box is left as it is and not recycled.
        GKObject gkObj = GKManager.CurGKObject();
        if (gkObj == null)
        {
            return;
        }
        RandomBoxBehaviour behavior = prop.GetComponent<RandomBoxBehaviour>();
        if (gkObj.gkType == GKType.Race)
        {
            // The pools are rebuilt from the config string on every race pickup.
            SetValue();
            int randomProp;
            if (isLead())
            {
                randomProp = ProbabilityTool.GetInt(m_mapPlayerleadProp);
            }
            else
            {
                randomProp = ProbabilityTool.GetInt(m_mapPlayerBehindProp);
            }

            if (m_mapPropIsBuff[randomProp])
            {
                BuffManager.Instnace.UseBuff(randomProp);
                GKManager.PickupProp(randomProp);
            }
            else
            {
                EventManager.TriggerEvent(EventKey.PropInJinJi, false, randomProp);
            }
            
        }
        else
        {
            // Outside races, the buff comes from the box's value, but the pickup is recorded by
            // the box's prop id.
            BuffManager.Instnace.UseBuff(behavior.Prop);
            GKManager.PickupProp(behavior.PropId);
        }
        behavior.Recycle();
    }
    /// <summary>
    /// Compares the player with one random NPC, not the whole field. With no player, it returns
    /// false and the behind pool is used.
    /// </summary>
    public bool isLead()
    {
        if (PlayerManager.GetPlayer() == null)
        {
            return false;
        }
        float myRace = PlayerManager.GetPlayer().GetPosition();
        float otherRace = NPCManager.GetRandomActor().GetPosition();
        // The cast truncates toward zero. For example, if the player is at 120.7 and the NPC at
        // 121.2, Dis becomes (int)(-0.5) = 0, which counts as leading.
        int Dis = (int)(myRace - otherRace);
        int result = Dis < 0 ? 0 : 1;
        return result != 0;
    }

    /// <summary>
    /// 赋值
    /// </summary>
    public void SetValue()
    {
        // The config is split into groups by semicolons: group 0 fills the lead pool and every
        // later group fills the behind pool. Entries are separated by commas and written as
        // "id:weight" or "id:weight:x". For example, "5:30,6:70:1;7:100" gives lead {5:30, 6:70},
        // behind {7:100} and buff flags {5:true, 6:false, 7:true}.
        m_mapPlayerBehindProp = new Dictionary<int, int>();
        m_mapPlayerleadProp = new Dictionary<int, int>();
        m_mapPropIsBuff = new Dictionary<int, bool>();
        string[] concText = Config.RaceRandomBox.Split(';');
        for (int row = 0; row < concText.Length; row++)
        {
            string[] text = concText[row].Split(',');
            foreach (string temp in text)
            {
                string[] numID = temp.Split(':');
                int id = CsvDispose.StringToInt(numID[0]);
                int proportion = CsvDispose.StringToInt(numID[1]);
                if (row == 0)
                {
                    // For a repeated id, the first occurrence in each pool wins. The buff flag is
                    // shared across both pools and set by the first occurrence anywhere in the
                    // string.
                    if (!m_mapPlayerleadProp.ContainsKey(id))
                        m_mapPlayerleadProp.Add(id, proportion);
                    // A third field marks the prop as not a buff. Any entry with only two fields
                    // counts as a buff.
                    if (numID.Length == 3)
                    {
                        if (!m_mapPropIsBuff.ContainsKey(id))
                            m_mapPropIsBuff.Add(id, false);
                    }
                    else
                    {
                        if (!m_mapPropIsBuff.ContainsKey(id))
                            m_mapPropIsBuff.Add(id, true);
                    }
                }
                else
                {
                    if (!m_mapPlayerBehindProp.ContainsKey(id))
                        m_mapPlayerBehindProp.Add(id, proportion);
                    if (numID.Length == 3)
                    {
                        if (!m_mapPropIsBuff.ContainsKey(id))
                            m_mapPropIsBuff.Add(id, false);
                    }
                    else
                    {
                        if (!m_mapPropIsBuff.ContainsKey(id))
                            m_mapPropIsBuff.Add(id, true);
                    }
                }
            }
        }
    }
}
