/*
 * Places piles of one prop id along each scene section, with the props of a pile spaced
 * Config.CoinLen apart and given lanes by PropDispose.GetPlace. It keeps per-entry distance totals
 * as NormalBirth does. A pile that runs past the end of a section is split, and the overflow is
 * kept in three parallel lists with its distance into the next section and its lane. BirthLast
 * turns those lists into specs at the start of the next Birth, and StopBirth empties them so
 * nothing carries past a stop.
 */
using System.Collections.Generic;
using UnityEngine;

public class PileBirth : PropBirth
{
	private List<PropPileData> m_PropPileDataList;

	/// <summary>
	/// The three lists stay the same length, and index i of each describes one carried-over prop.
	/// </summary>
	private List<int> m_LastBirthIdList;
	private List<float> m_LastBirthDisList;
	private List<float> m_LastBirthLaneList;

    private float[] m_AccumulateLenArray;

    void Awake()
    {
        RegisterEvent();
        m_LastBirthIdList = new List<int>();
        m_LastBirthDisList = new List<float>();
        m_LastBirthLaneList = new List<float>();
        
    }

    public override void RegisterEvent()
    {
        EventManager.RegisterEvent(EventKey.PropPile, SetPropBirthDataList);
    }

    public override void RemoveEvent()
    {
        EventManager.RemoveEvent(EventKey.PropPile, SetPropBirthDataList);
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

        m_PropPileDataList = ((PropPile)Args[0]).propPileList;
        if (m_PropPileDataList == null)
        {
            Debug.LogError("PropPileData is null");
        }
        m_AccumulateLenArray = new float[m_PropPileDataList.Count];
		BirthList = new List<BirthSpec> ();

        DoBirth();
    }

    public override void Birth(SceneSection sceneSection)
    {
        float len = PropBirthMgr.Instance.CurrentLen;
        float dis = 0f;
        float lenBefore = len - sceneSection.PathLenght();
        int propNum = 0;

        // Carried props are added before this section's own, and the lists are emptied whether or
        // not any were waiting.
        BirthLast(sceneSection);

        for (int n = 0; n < m_PropPileDataList.Count; n++)
        {
            dis = m_PropPileDataList[n].propDis - (lenBefore - m_AccumulateLenArray[n]);
            while (dis <= sceneSection.PathLenght())
            {
                if (ProbabilityTool.GetBool(m_PropPileDataList[n].propProb))
                {
                    propNum = ProbabilityTool.GetInt(m_PropPileDataList[n].propNumProb);
                    float[] placeList = PropDispose.GetPlace(propNum);

                    for (int p = 0; p < propNum; p++)
                    {
                        // For example, take a 40-long section, a pile of 5 at dis 35 and CoinLen
                        // 2. Props at 35, 37 and 39 spawn now, and those at 41 and 43 are carried
                        // as 1 and 3 into the next section.
                        if (dis + p*Config.CoinLen > sceneSection.PathLenght())
                        {
                            m_LastBirthIdList.Add(m_PropPileDataList[n].propId);
                            m_LastBirthDisList.Add(dis + p * Config.CoinLen - sceneSection.PathLenght());
                            m_LastBirthLaneList.Add(placeList[p]);
                        }
                        else
                        {
                            BirthSpec item = new BirthSpec();
                            item.Id = m_PropPileDataList[n].propId;
                            Transform point = sceneSection.GetPointOf(dis + p * Config.CoinLen);
                            if (point != null)
                            {
                                item.Position = point.position + point.right * placeList[p] + new Vector3(0, 0.2f, 0);
                                item.Rotation = point.rotation;
                            }
                            else
                            {
                                Debug.LogError("Get Point is null");
                                item.Position = Vector3.zero;
                            }
                            item.Parent = PropGroupMgr.Instance.GetCurrentGroup();
                            BirthList.Add(item);
                        }
                    }
                    // Steps past the pile's own length so the next slot is measured from its last
                    // prop; the shared step below then adds the spacing.
                    dis += Config.CoinLen * (propNum - 1);
                    m_AccumulateLenArray[n] += Config.CoinLen * (propNum - 1);
                    
                }
                dis += m_PropPileDataList[n].propDis;
                m_AccumulateLenArray[n] += m_PropPileDataList[n].propDis;
            }
        }
    }

    private void BirthLast(SceneSection sceneSection)
    {
        if (m_LastBirthIdList.Count != 0)
        {
            for (int i = 0; i < m_LastBirthIdList.Count; i++)
            {
                BirthSpec item = new BirthSpec();
                item.Id = m_LastBirthIdList[i];
                // Carried distances were measured from the next section's start, so they index
                // this section directly.
                Transform point = sceneSection.GetPointOf(m_LastBirthDisList[i]);
                item.Position = point.position + point.right * m_LastBirthLaneList[i] + new Vector3(0, 0.2f, 0);
                item.Rotation = point.rotation;
                item.Parent = PropGroupMgr.Instance.GetCurrentGroup();
                BirthList.Add(item);
            }
        }
        m_LastBirthIdList.Clear();
        m_LastBirthDisList.Clear();
        m_LastBirthLaneList.Clear();
    }

    public override void DoBirth()
    {
        base.DoBirth();
    }

    public override void StopBirth()
    {
        base.StopBirth();
        m_LastBirthIdList.Clear();
        m_LastBirthDisList.Clear();
        m_LastBirthLaneList.Clear();
    }
}
