/*
 * Places props along each scene section from a list of entries received with the PropNormal event.
 * Each entry gives a spacing, a chance, weighted prop ids, an optional cap on how many of a prop
 * may appear and a weighted row count. SetPropBirthDataList stores the list, resets the per-entry
 * distance totals and the per-prop counts, then starts the base DoBirth; Birth then fills
 * BirthList for each section. A root named NormalRoot only accepts data outside special sections,
 * and one named SpecialRoot only inside them.
 */
using System.Collections.Generic;
using UnityEngine;

public class NormalBirth : PropBirth
{
	private List<PropNormalData> m_PropNormalDataList;
    /// <summary>
    /// Holds, per entry, the total spacing stepped so far across all sections, which carries each
    /// entry's rhythm from one section to the next.
    /// </summary>
    private float[] m_AccumulateLenArray;
    /// <summary>
    /// Holds counts spawned per prop id, kept only for entries whose propCount is not -1.
    /// </summary>
    private Dictionary<int, int> m_PropCountList;

    void Awake()
    {
        RegisterEvent();
    }

    public override void RegisterEvent()
    {
        EventManager.RegisterEvent(EventKey.PropNormal, SetPropBirthDataList);
    }

    public override void RemoveEvent()
    {
        EventManager.RemoveEvent(EventKey.PropNormal, SetPropBirthDataList);
    }

    public override void SetPropBirthDataList(object[] Args)
    {
        if (this.gameObject.name.Equals("NormalRoot") && SectionMgr.inSpecial)
        {
            return;
        }

        if (this.gameObject.name.Equals("SpecialRoot") && SectionMgr.inSpecial == false)
        {
            return;
        }

        m_PropNormalDataList = ((PropNormal)Args[0]).propBirthList;
        if (m_PropNormalDataList == null)
        {
            Debug.LogError("PropNormalData is null");
        }

        m_PropCountList = new Dictionary<int, int>();
        m_AccumulateLenArray = new float[m_PropNormalDataList.Count];
        BirthList = new List<BirthSpec>();

        DoBirth();
    }

    public override void Birth(SceneSection sceneSection)
    {
        float len = PropBirthMgr.Instance.CurrentLen;
        float dis = 0f;
        // lenBefore is the path length at the start of this section, taking CurrentLen as its end.
        float lenBefore = len - sceneSection.PathLenght();

        BirthList = new List<BirthSpec>();

        for (int n = 0; n < m_PropNormalDataList.Count; n++)
        {
            // This is the distance into this section of the entry's next slot. For example,
            // spacing 30, 60 already stepped and a section from 50 to 90 give 30 - (50 - 60) = 40,
            // so one slot lands at the section's end. The next slot, at 70, is left for the next
            // section, where the same formula gives 30 - (90 - 90) = 30.
            dis = m_PropNormalDataList[n].propDis - (lenBefore - m_AccumulateLenArray[n]);
            while (dis <= sceneSection.PathLenght()
                && dis > 0f)
            {
                if (ProbabilityTool.GetBool(m_PropNormalDataList[n].propProb))
                {
                    BirthSpec item = new BirthSpec();
                    item.Id = ProbabilityTool.GetInt(m_PropNormalDataList[n].propId);
                    if (m_PropNormalDataList[n].propCount != -1)
                    {
                        if (m_PropCountList.ContainsKey(item.Id))
                        {
                            if (m_PropCountList[item.Id] >= m_PropNormalDataList[n].propCount)
                            {
                                // Once the cap is reached, the while loop ends for this entry
                                // without stepping dis or the total.
                                break;
                            }
                        }
                        else
                        {
                            m_PropCountList.Add(item.Id, 0);
                        }
                    }

                    item.Parent = PropGroupMgr.Instance.GetCurrentGroup();

                    Transform point = sceneSection.GetPointOf(dis);

                    PickUpHandleType type = (PickUpHandleType)CsvTable<CSVProp>.GetRow(item.Id).Type;
                    if (type == PickUpHandleType.Accelerating && sceneSection.roadType != RoadType.Straight)
                    {
                        // Accelerating props go only on straight roads. The slot is stepped here
                        // because continue skips the stepping at the end of the loop.
                        dis += m_PropNormalDataList[n].propDis;
                        m_AccumulateLenArray[n] += m_PropNormalDataList[n].propDis;
                        continue;
                    }

                    if (point != null)
                    {
                        int rowCount = ProbabilityTool.GetInt(m_PropNormalDataList[n].RowCount);
                        if (rowCount == 1)
                        {
                            bool canOpx = CsvTable<CSVProp>.GetRow(item.Id).CanOffset;
                            float xOffset = 0f;
                            if (canOpx)
                            {
                                xOffset = RoadPosManager.GetSingleton().GetRandPos();
                            }

                            item.Position = point.position + point.right * xOffset + new Vector3(0, 0.2f, 0);
                            item.Rotation = point.rotation;
                            // Only capped props are counted, since only they were added to the
                            // dictionary.
                            if (m_PropCountList.ContainsKey(item.Id))
                            {
                                m_PropCountList[item.Id]++;
                            }
                            BirthList.Add(item);
                        }
                        else
                        {
                            if (m_PropCountList.ContainsKey(item.Id))
                            {
                                int countCanBirth = m_PropNormalDataList[n].propCount - m_PropCountList[item.Id];
                                if (rowCount > countCanBirth)
                                {
                                    // A row is cut to what the cap still allows. For example, cap
                                    // 5 with 3 already spawned and 4 drawn gives 2.
                                    rowCount = countCanBirth;
                                    m_PropCountList[item.Id] += rowCount;
                                }
                                else
                                {
                                    m_PropCountList[item.Id] += rowCount;
                                }
                            }
                            // Draws distinct lane indices so the clones of one row never share a
                            // lane; the indices are used as keys of RoadPosXDict.
                            int[] arrRand = ProbabilityTool.GetRandN(rowCount, RoadPosManager.GetSingleton().RoadPosXDict.Count);
                            for (int i = 0; i < rowCount; i ++)
                            {
                                BirthSpec ojb = (BirthSpec)item.Clone();
                                ojb.Position = point.position + point.right * RoadPosManager.GetSingleton().RoadPosXDict[arrRand[i]]
                                    + new Vector3(0, 0.2f, 0);
                                ojb.Rotation = point.rotation;
                                BirthList.Add(ojb);
                            }
                        }
                    }
                    else
                    {
                        Debug.LogError("Get Point is null");
                        item.Position = Vector3.zero;
                        BirthList.Add(item);
                    }
                }
                dis += m_PropNormalDataList[n].propDis;
                m_AccumulateLenArray[n] += m_PropNormalDataList[n].propDis;
            }
        }
    }

    public override void DoBirth()
    {
        base.DoBirth();
    }

    public override void StopBirth()
    {
        base.StopBirth();
    }
}
