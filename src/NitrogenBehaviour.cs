/*
 * Base for components that check the player's progress at a fixed interval and add nitrous. Each
 * subclass sets Distance and TaktTime in Init and writes Upgrade as a coroutine that reschedules
 * itself. Execute starts Upgrade by name and Stop stops it by name, because StopCoroutine with a
 * string stops only coroutines that were started with that string.
 */
using UnityEngine;
using System.Collections;


public abstract class NitrogenBehaviour:MonoBehaviour
{
    #region 抽象方法
    public abstract void Init();

    public abstract IEnumerator Upgrade();
    #endregion

    #region 非公开属性
    private float m_fCurPoistion; //当前的位置

    private float m_fDistance; //幅度

    private float m_fTaktTime; //时间间隔
    #endregion

    #region 公开属性
    public float CurPosition
    {
        get { return m_fCurPoistion; }
        set { m_fCurPoistion = value; }
    }

    public float Distance
    {
        get { return m_fDistance; }
        set { m_fDistance = value; }
    }

    public float TaktTime
    {
        get { return m_fTaktTime; }
        set { m_fTaktTime = value; }
    }
    #endregion


    #region 公开方法
    /// <summary>
    /// 执行升级
    /// </summary>
    public virtual void Execute()
    {
        // Subclasses call base.Execute at the end of Upgrade to start the next round, so checks
        // repeat until Stop.
        StartCoroutine("Upgrade");
    }

    /// <summary>
    /// 停止升级
    /// </summary>
    public virtual void Stop()
    {
        StopCoroutine("Upgrade");
    }
    #endregion
}
