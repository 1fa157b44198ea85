/*
 * Places props at fixed distances along the track. A PropFix event supplies the distance list, and
 * Birth turns each entry whose distance lies inside the current scene section into a BirthSpec
 * with a world position and rotation. Roots named NormalRoot or SpecialRoot ignore the event when
 * it does not match the current special-section mode.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class FixBirth : PropBirth
{
    private List<PropFixData> m_PropFixDataList;
    private void Awake()
    {
        RegisterEvent();
    }
    public override void RegisterEvent()
    {
        EventManager.RegisterEvent(EventKey.PropFix, SetPropBirthDataList);
    }
    public override void RemoveEvent()
    {
        EventManager.RemoveEvent(EventKey.PropFix, SetPropBirthDataList);
    }
    public override void SetPropBirthDataList(object[] Args)
    {
        if (name.Equals("NormalRoot") && SectionMgr.inSpecial)
        {
            return;
        }
        if (name.Equals("SpecialRoot") && !SectionMgr.inSpecial)
        {
            return;
        }
        // The list is taken by reference, so AddPropBirthData edits the PropFix data itself; until
        // this runs the field is null and those adds throw.
        m_PropFixDataList = ((PropFix)Args[0]).fixBirthList;
        if (m_PropFixDataList == null)
        {
            Debug.LogError("PropFixData is null");
        }
        BirthList = new List<BirthSpec>();
        DoBirth();
    }

    //多路共由一套数据，假设数据不正确，请反查多路动态生成时共享了静态数据
    public void AddPropBirthData(int propId, int dis)
    {
        PropFixData propData = new PropFixData(propId, dis);
        m_PropFixDataList.Add(propData);
    }
    public void AddPropBirthData(PropFixData fixData)
    {
        m_PropFixDataList.Add(fixData);
    }
    public override void Birth(SceneSection sceneSection)
    {
        float currentLen = PropBirthMgr.Instance.CurrentLen;
        BirthList = new List<BirthSpec>();
        float lenDis = 0;
        // Only entries in (segPreLen, currentLen] belong to this section. Example: currentLen 300
        // and section length 100 give segPreLen 200, and an entry at 250 maps to lenDis 100 - (300
        // - 250) = 50 along the section.
        float segPreLen = currentLen - sceneSection.PathLenght();
        foreach (var item in m_PropFixDataList)
        {
            if (item.PropDis <= currentLen && item.PropDis > segPreLen)
            {
                BirthSpec spec = new BirthSpec();
                spec.Id = item.PropId;
                spec.Parent = PropGroupMgr.Instance.GetCurrentGroup();
                lenDis = sceneSection.PathLenght() - (currentLen - item.PropDis);
                Transform roadCenterPos = sceneSection.GetPointOf(lenDis);
                if (roadCenterPos != null)
                {
                    bool canOffset = CsvTable<CSVProp>.GetRow(spec.Id).CanOffset;
                    float offset = 0;
                    if (canOffset)
                    {
                        // Only props whose CSVProp row allows it are shifted sideways along the
                        // road's right vector; the 0.2 lift applies to every prop.
                        offset = RoadPosManager.GetSingleton().GetRandPos();
                    }
                    spec.Position = roadCenterPos.position + roadCenterPos.right * offset +
                        new Vector3(0, 0.2f, 0);
                    spec.Rotation = roadCenterPos.rotation;
                }
                else
                {
                    Debug.LogError("Get Point is null");
                    spec.Position = Vector3.zero;
                }
                BirthList.Add(spec);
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
