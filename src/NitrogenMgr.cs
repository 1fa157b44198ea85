/*
 * Singleton that holds the player's nitrous, fills it through run and drift components and drains
 * it while a boost is active. Initialize resets the values and adds NitrogenRun and NitrogenDrift
 * to the manager's GameObject; Execute starts their polling coroutines. Apply needs at least
 * Config.NOS stored; it starts the Nitrous buff and a 0.02-second timer that calls ExpendNitrous.
 * A second Apply or an empty tank calls StopNitrogen, which ends the buff and starts filling
 * again. Pause and Continue remove and re-add that timer.
 */
using UnityEngine;


public class NitrogenMgr: MonoBehaviour
{
    #region 非公开属性
    private const float m_fFrequency = 1f; //频率

    private BuffBase m_cBuff; //当前的Buff

    private float m_fConNitrous; //总消费值

    private float m_fCurNitrous; //当前氮气

    private float m_fMaxNitrous; //最大氮气

    private bool m_isInNitrogen; //是否正在使用氮气

    private bool m_isPuase; //是否暂停

    private NitrogenRun m_cNitrogenRun; //跑动产生的行为

    private NitrogenDrift m_cNitrogenDrift; //漂移产生的行为

    /// <summary>
    /// Apply divides the stored nitrous by this to get the buff duration.
    /// </summary>
    private float m_fConsumption;  //消费值

    private static GameObject m_gNitrogenMgr;

    private static NitrogenMgr m_sInstance; 
    #endregion


    #region 公开属性
    public static NitrogenMgr Instance
    {
        get
        {
            // Initialize adds components to the m_gNitrogenMgr object created here.
            if (m_sInstance == null)
            {
                m_gNitrogenMgr = new GameObject("NitrogenMgr") as GameObject;

                m_sInstance = m_gNitrogenMgr.AddComponent(typeof(NitrogenMgr)) as NitrogenMgr;
            }

            return m_sInstance;
        }
    }
    #endregion

    #region 公开函数
    public bool GetIsNitrogen()
    {
        return m_isInNitrogen;
    }

    public float GetCurNitrous()
    {
        return m_fCurNitrous;
    }

    public float GetMaxNitrous()
    {
        return m_fMaxNitrous;
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Initialize()
    {
        m_isInNitrogen = false;

        m_isPuase = false;

        m_fCurNitrous = 0x0;

        m_fConsumption = Config.NitrogenReduce;

        // The maximum is the car's base danqi plus the bonus from parts.
        m_fMaxNitrous = PlayerInfo.carProperty.danqi + PeiJianDispose.instance.atbs.danqi;

        // The components are added only once; later calls only run Init again.
        if (m_cNitrogenRun == null)
        {
            m_cNitrogenRun = m_gNitrogenMgr.AddComponent<NitrogenRun>();
        }

        if (m_cNitrogenDrift == null)
        {
            m_cNitrogenDrift = m_gNitrogenMgr.AddComponent<NitrogenDrift>();
        }

        m_cNitrogenRun.Init();

        m_cNitrogenDrift.Init();
    }

    /// <summary>
    /// 执行
    /// </summary>
    public void Execute()
    {
        m_cNitrogenRun.Execute();

        m_cNitrogenDrift.Execute();
    }

    /// <summary>
    /// 停止所有升级
    /// </summary>
    public void StopUpgradeAll()
    {
        // These checks cover calls made before Initialize has added the components.
        if (m_cNitrogenRun)
        {
            m_cNitrogenRun.Stop();
        }

        if (m_cNitrogenDrift)
        {
            m_cNitrogenDrift.Stop();
        }
    }

    /// <summary>
    /// 增加氮气
    /// </summary>
    /// <param name="nitrous"></param>
    public void AddNitrous(float nitrous = 1)
    {
        if (m_fCurNitrous < m_fMaxNitrous)
        {
            // The gain is scaled by the parts bonus; example: nitrous 0.1 with danqifill 0.5 adds
            // 0.15.
            m_fCurNitrous += nitrous * (1f + PeiJianDispose.instance.atbs.danqifill);

            if (m_fCurNitrous >= m_fMaxNitrous)
            {
                m_fCurNitrous = m_fMaxNitrous; //防止溢出

                // Filling stops when the tank is full and starts again through StopNitrogen's
                // Execute after a boost.
                StopUpgradeAll();
            }
        }
    }

    /// <summary>
    /// 消耗氮气
    /// </summary>
    /// <param name="args"></param>
    public void ExpendNitrous(object[] args)
    {
        if (m_isPuase)
            return;

        if (m_fCurNitrous > 0f)
        {
            // At 50 calls per second this drains NitrogenReduce per second; the value can dip a
            // little below zero before the next call ends the boost.
            m_fCurNitrous -= Config.NitrogenReduce / 50f; //每1/50秒扣一次
        }
        else
        {
            StopNitrogen();
        }
    }

    /// <summary>
    /// 氮气
    /// </summary>
    public void Apply()
    {
        // Same threshold as CanUse, which the UI uses to enable the button.
        if (m_fCurNitrous < Config.NOS)
        {
            return;
        }

        if (m_isInNitrogen)
        {
            StopNitrogen();

            return;
        }

        m_isInNitrogen = true;

        PlayerManager.GetPlayer().StopDrift();

        StopUpgradeAll();

        PlayerManager.StopDrift();

        // Duration in seconds matches the drain rate; example: 30 stored with a consumption of 10
        // gives a 3-second buff.
        float time = m_fCurNitrous / m_fConsumption;

        m_cBuff = BuffFactory.CreateBuff((int)BuffType.Nitrous, time);

        m_cBuff.OnBuffStart();

        // The 0.02 interval matches the divisor of 50 in ExpendNitrous.
        TimeManager.AddTimeBack(ExpendNitrous, 0f, 0.02f, 0);
    }

    /// <summary>
    /// 停止氮气
    /// </summary>
    public void StopNitrogen()
    {
        TimeManager.RemoveTimeBack(ExpendNitrous);

        m_isInNitrogen = false;

        // m_cBuff is null only before the first Apply.
        if (m_cBuff != null)
        {
            m_cBuff.OnBuffEnd();
        }

        // Starts again the run and drift filling that Apply stopped.
        Execute();
    }

    /// <summary>
    /// 暂停
    /// </summary>
    public void Pause()
    {
        // Continue adds ExpendNitrous back while a boost is active.
        TimeManager.RemoveTimeBack(ExpendNitrous);

        m_isPuase = true;
    }

    /// <summary>
    /// 继续
    /// </summary>
    public void Continue()
    {
        // The timer is added back only if a boost was running when the game paused.
        if (m_isPuase && m_isInNitrogen)
        {
            TimeManager.AddTimeBack(ExpendNitrous, 0f, 0.02f, 0);
        }

        m_isPuase = false;
    }

    /// <summary>
    /// 判断能否使用
    /// </summary>
    public bool CanUse()
    {
        return m_fCurNitrous >= Config.NOS ? true : false;
    }
    #endregion
}
