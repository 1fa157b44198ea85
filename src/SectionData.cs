/*
 * Holds the configuration of one road section and of one road entry as plain serializable fields,
 * with properties that turn the split coordinates back into Vector3 values when read.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 地图path坐标,XML序列化不支持Vector3直接引用,所以此处将要用到引用的数据Vector3进行了拆分
/// </summary>
public class VecData
{
    public float x, y, z;

    public static VecData GetVecData(Vector3 pVector3)
    {
        VecData _vecData = new VecData();
        _vecData.SetValue(pVector3);
        return _vecData;
    }

    public void SetValue(Vector3 pVector3)
    {
        this.x = pVector3.x;
        this.y = pVector3.y;
        this.z = pVector3.z;
    }

    public Vector3 ToVector3()
    {
        return new Vector3(x, y, z);
    }
}

/// <summary>
/// 路的段,地图数据
/// </summary>
public class SectionData
{
    public VecData vLinkPosition;
    public VecData vLinkAngle;
    public RoadType sectionType;
    public float sectionLenght;
    public List<VecData> vPointList;
    /// <summary>
    /// Uniform scale for the road object and the point root; CreatePoints also multiplies each
    /// point's x by it.
    /// </summary>
    public float scaleX;
    private string m_SectionPath;
    public UseSection useSection;    //对应地图使用信息
    private List<Vector3> m_ListVector;

    /// <summary>
    /// 挂点的位置
    /// </summary>
    public Vector3 linkPosition
    {
        get
        {
            // Both link properties build a new Vector3 on each read.
            return vLinkPosition.ToVector3();
        }
    }

    /// <summary>
    /// 挂点的方向
    /// </summary>
    public Vector3 linkAngle
    {
        get
        {
            return vLinkAngle.ToVector3();
        }
    }

    /// <summary>
    /// 列表路径
    /// </summary>
    public List<Vector3> pointList
    {
        get
        {
            // Converted once and cached: later changes to vPointList are not reflected, and the
            // first read needs vPointList to be non-null.
            if (m_ListVector != null)
            {
                return m_ListVector;
            }
            m_ListVector = new List<Vector3>();
            foreach (VecData _data in vPointList)
            {
                m_ListVector.Add(_data.ToVector3());
            }
            return m_ListVector;
        }
    }

    public string sectionPath
    {
        get
        {
            return m_SectionPath;
        }
        set
        {
            m_SectionPath = value;
        }
    }
}

/// <summary>
/// 地图信息
/// </summary>
public class UseSection
{
    /// <summary>
    /// SectionGroup.GetUseSection fills only roadId and sectionName.
    /// </summary>
    public int roadId;
    public string sectionName;
    public bool isRoadModel;  //是否是路的模型,如果不是的话就是一个大的场景
    public bool isRevise;  //要修改坐标
    public List<Environment_event> en_event;
    // 必须要有这个,不然读取配置文件的时候 会报错
    public UseSection()
    {
    }
}
