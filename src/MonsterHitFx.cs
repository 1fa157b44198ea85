using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 怪物特效: a monster's fire points, hit point and its hit, low-health and kill effects.
/// </summary>
public class MonsterHitFx
{
    /// <summary>
    /// 开火点 of the monster's weapons.
    /// </summary>
    public Transform[] FirePiont;
    /// <summary>
    /// 受击点
    /// </summary>
    public Transform HitFxPoint;

    private List<FxLoder> m_HitFxList = new List<FxLoder>();
    private FxLoder m_LessHpFx;

    /// <summary>
    /// A short effect where a bullet struck.
    /// </summary>
    public void PlayHitFx(int pFxId, Vector3 pPosition)
    {
        FxLoder tFx = new FxLoder();
        tFx.LoadFx(pFxId, HitFxPoint, 1f, true);
        tFx.SetFxVector3(pPosition);
        m_HitFxList.Add(tFx);
    }

    /// <summary>
    /// 低血量特效, kept on until StopHitFx.
    /// </summary>
    public void PlayLessHpFx(int pFxId, Transform pParent)
    {
        if (m_LessHpFx != null)
        {
            m_LessHpFx.DestroyFx();
        }
        m_LessHpFx = new FxLoder();
        m_LessHpFx.LoadFx(pFxId, pParent, true);
    }

    /// <summary>
    /// 死亡特效, removed after pTime seconds.
    /// </summary>
    public void PlayKillFx(int pFxId, Transform pParent, int pTime = 3)
    {
        new FxLoder().LoadFx(pFxId, pParent, pTime, true);
    }

    /// <summary>
    /// Takes away the hit and low-health effects.
    /// </summary>
    public void StopHitFx()
    {
        foreach (FxLoder tFx in m_HitFxList)
        {
            tFx.DestroyFx();
        }
        m_HitFxList.Clear();
        if (m_LessHpFx != null)
        {
            m_LessHpFx.DestroyFx();
            m_LessHpFx = null;
        }
    }
}
