/*
 * Places special-track prop maps at regular distances along each loaded section.
 * SetPropBirthDataList takes the PropSpecialData list from the PropSpecial event and starts the
 * inherited spawning coroutine. Each Birth call then, for every entry, finds the first placement
 * point in the section, rolls PropProb, picks a map type from mapProb and queues one BirthSpec per
 * row and column. Rows that pass the section end are stored and queued by BirthLast when the next
 * section arrives.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 神龙柱 特效道具刷新
/// </summary>
public class SpecialBirth : PropBirth
{
    /// <summary>
    /// 刷新信息
    /// </summary>
    private List<PropSpecialData> m_PropSpecialDataList;

    /// <summary>
    /// 非整数刷新余下的ID
    /// </summary>
    private List<int> m_LastBirthIdList;

    /// <summary>
    /// 非整数刷新余下的距离
    /// </summary>
    private List<float> m_LastBirthDisList;

    /// <summary>
    /// 非整数刷新余下的车道
    /// </summary>
    private List<float> m_LastBirthLaneList;

    /// <summary>
    /// 存储已经生成的道具距离
    /// 避免 硬整除 情景下生成数量不足的情况
    /// </summary>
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
        EventManager.RegisterEvent(EventKey.PropSpecial, SetPropBirthDataList);

    }

    public override void RemoveEvent()
    {
        EventManager.RemoveEvent(EventKey.PropSpecial, SetPropBirthDataList);
    }

    public override void SetPropBirthDataList(object[] Args)
    {

        // Data is taken only by a component whose root matches the current mode. A non-null list
        // resets the per-entry accumulated distances, empties the queue and starts the coroutine;
        // a null list is logged, and the Count access after it then throws.
        if (gameObject.name.Equals("NormalRoot") && SectionMgr.inSpecial)
            return;
        if (gameObject.name.Equals("SpecialRoot") && !SectionMgr.inSpecial)
            return;
        m_PropSpecialDataList = ((PropSpecial) Args[0]).propSpecialList;
        
        if (m_PropSpecialDataList == null)
        {
            Debug.LogError("PropSpecialData is null");
        }
        m_AccumulateLenArray=new float[m_PropSpecialDataList.Count];
        BirthList = new List<BirthSpec>();
        DoBirth();
    }

    public override void Birth(SceneSection sceneSection)
    {
        // PropBirthMgr.Birth adds this section's length before calling here, so firstLen is the
        // distance at which the section starts.
        float currentLen = PropBirthMgr.Instance.CurrentLen;

        //路段的长
        float path = 0f;

        //起始位置 
        float firstLen = currentLen - sceneSection.PathLenght();
        int tRandom = 0;


        // Leftover rows from the previous section are queued before this section's own placements.
        BirthLast(sceneSection);

        //遍历特效组
        for (int i = 0; i < m_PropSpecialDataList.Count; i++)
        {
            //从路段中获取起始路径，
            path = m_PropSpecialDataList[i].PropDis-( firstLen - m_AccumulateLenArray[i]);

            //当路段能被完整分割的时候
            while (path <= sceneSection.PathLenght())
            {
                //道具生成概率
                if (ProbabilityTool.GetBool(m_PropSpecialDataList[i].PropProb))
                {
                    //概率确定地图类型

                    tRandom = ProbabilityTool.GetInt(m_PropSpecialDataList[i].mapProb);
                    //确定路面行数
                    float[] tHen = PropDispose.GetPlace(tRandom, m_PropSpecialDataList[i].mapRow[tRandom]);
                    //遍历行数
                    for (int k = 0; k < m_PropSpecialDataList[i].mapRow[tRandom]; k++)
                    {
                        //遍历列数
                        for (int j = 0; j < tHen.Length; j++)
                        {
                            // A row whose distance passes the section end is saved with its
                            // overshoot. For example, with a section 20 long, path 18, CoinLen 1
                            // and four rows, the rows at 18, 19 and 20 spawn now and the row at 21
                            // is kept with distance 1 for the next section.
                            if (path + k*Config.CoinLen > sceneSection.PathLenght())
                            {
                                m_LastBirthIdList.Add(m_PropSpecialDataList[i].mapPropId[tRandom]);
                                m_LastBirthDisList.Add(path+k*Config.CoinLen - sceneSection.PathLenght());
                                m_LastBirthLaneList.Add(tHen[j]);
                                continue; 
                            }


                            //确定路面特征，创建
                            BirthSpec data = new BirthSpec();

                            //确定ID
                            data.Id = m_PropSpecialDataList[i].mapPropId[tRandom];

                            //确定父物体
                            data.Parent = PropGroupMgr.Instance.GetCurrentGroup();

                            // Columns are the tHen offsets along the point's right axis, raised
                            // 0.2 on Y; a missing point logs an error and puts the prop at the
                            // origin with the default rotation.
                            Transform tPoint = sceneSection.GetPointOf(path+k*Config.CoinLen);

                            if (tPoint != null)
                            {
                                //确定出生点 
                                data.Position = tPoint.position + tPoint.right*tHen[j] + new Vector3(0, 0.2f, 0);
                                //确定出生点方向
                                data.Rotation = tPoint.rotation;
                            }
                            else
                            {
                                Debug.LogError("Get Point is null");
                                data.Position=Vector3.zero;
                            }
                            BirthList.Add(data); 
                        }
                    }
                    // A placed map also advances by the span of its rows, so the next gap is
                    // measured from its last row.
                    path += Config.CoinLen * (m_PropSpecialDataList[i].mapRow[tRandom]-1);
                    m_AccumulateLenArray[i] += Config.CoinLen * (m_PropSpecialDataList[i].mapRow[tRandom] - 1);
                }

                // Path and the accumulated distance advance together, so the accumulated distance
                // marks the last placement point. Example with PropDis 10 and no successful roll:
                // the first section (0 to 20) gets points at 10 and 20 and ends with an
                // accumulated distance of 20; the next section starts at 20, so path = 10 - (20 -
                // 20) = 10, which is distance 30 overall.
                path += m_PropSpecialDataList[i].PropDis;
                m_AccumulateLenArray[i] += m_PropSpecialDataList[i].PropDis;
            }                    
        }
    }

    private void BirthLast(SceneSection sceneSection)
    {
        // Saved distances are offsets into this new section, and the parent is the group just
        // created for it; the lists are cleared afterwards in every case.
        if (m_LastBirthIdList.Count != 0)   //上一段是非整数生成道具
        {
            for (int j = 0; j < m_LastBirthIdList.Count; j++)
            {
                //确定路面特征，创建
                BirthSpec data = new BirthSpec();

                //确定ID
                data.Id = m_LastBirthIdList[j];

                Transform tPoint = sceneSection.GetPointOf(m_LastBirthDisList[j]);

                data.Position = tPoint.position + tPoint.right * m_LastBirthLaneList[j] + new Vector3(0, 0.2f, 0);
                data.Rotation = tPoint.rotation;
                //确定父物体
                data.Parent = PropGroupMgr.Instance.GetCurrentGroup();

                BirthList.Add(data);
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
    }
}
