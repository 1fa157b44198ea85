/*
 * Base for prop spawners: a subclass fills BirthList with BirthSpec entries (prop id, position,
 * rotation, parent), and DoBirth starts the Birthing coroutine, which passes queued specs to an
 * INormalBirth over successive frames until StopBirth is called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 刷道具 （两种）
/// </summary>
public abstract class PropBirth : MonoBehaviour
{
    /// <summary>
    /// 出生点列表 
    /// </summary>
    public List<BirthSpec> BirthList;

    /// <summary>
    /// 普通刷新模块
    /// </summary>
    private INormalBirth m_cNormalbirth;

    public abstract void RegisterEvent();

    public abstract void RemoveEvent();

    public abstract void SetPropBirthDataList(object[]Args);

    public abstract void Birth(SceneSection sceneSection);

    /// <summary>
    /// The INormalBirth is created lazily, so it exists before Birthing first uses it; the
    /// coroutine is started by name so that StopBirth can stop it with the same string.
    /// </summary>
    public virtual void DoBirth()
    {
        if (m_cNormalbirth==null)
            m_cNormalbirth = new INormalBirth();
        StartCoroutine("Birthing");
    }

    public virtual void StopBirth()
    {
        StopCoroutine("Birthing");
    }

    public IEnumerator Birthing()
    {
        for (;;)
        {
            // Each frame takes at most 3 specs from the head of the queue, and ends the frame
            // early once the queue is empty or SectionMgr.canCreateProp is false; for example, 7
            // queued specs go out as 3, 3 and 1 over three frames.
            for (int i = 0; i < 3; i++)
            {
                if (BirthList.Count > 0 && SectionMgr.canCreateProp)
                {
                    m_cNormalbirth.Birth(BirthList[0]);
                    BirthList.Remove(BirthList[0]);
                }
                else
                {
                    break;
                }
            }
            yield return null;
        }
    }
}

/// <summary>
/// 刷道具出生点信息
/// </summary>
public class BirthSpec
{
    /// <summary>
    /// 道具ID
    /// </summary>
    public int Id;
    
    /// <summary>
    /// 出生点
    /// </summary>
    public Vector3 Position;

    /// <summary>
    /// 出生点方向 
    /// </summary>
    public Quaternion Rotation;

    /// <summary>
    /// 父物体
    /// </summary>
    public Transform Parent;

    public object Clone()
    {
        return MemberwiseClone();
    }

}
