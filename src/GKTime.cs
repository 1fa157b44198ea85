/*
 * Runs the level's timers as coroutines on a single component that is added to the main camera on
 * first use. The countdown ticks once per second, plays a sound in the last ten seconds and ends
 * the level at zero. A repeating callback runs at a chosen interval. A 0.2-second loop feeds
 * player and actor positions to the race progress bar. Every public entry point is static and goes
 * through GetInstance. One shared pause flag freezes the countdown and the callback without
 * stopping their coroutines.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 时间管理
/// GK通用的功能都在这里完成
/// </summary>
public class GKTime : MonoBehaviour
{

    #region 静态接口

    private static GKTime m_Instance;

    /// <summary>
    /// 获取实例
    /// </summary>
    public static GKTime GetInstance()
    {
        if (m_Instance == null)
        {
            // The first call adds the component to Camera.main and registers the add-time event
            // once, so a main camera must exist.
            m_Instance = Camera.main.gameObject.AddComponent<GKTime>();
            m_Instance.Init();
        }

        return m_Instance;
    }

    /// <summary>
    /// 开始计时
    /// </summary>
    /// <param name="pTime">目标秒数</param>
    public static void Start(int pTime)
    {
        GetInstance().DoStart(pTime);
    }

    /// <summary>
    /// 停止计时
    /// </summary>
    public static void Stop()
    {
        GetInstance().DoStop();
    }

    /// <summary>
    /// 开始计时 回调
    /// </summary>
    public static void StartUpdate(TimeUpdate pTimeUpdate, float pTimeDis)
    {
        GetInstance().m_InUpdate = true;
        GetInstance().m_TimeDis = pTimeDis;

        GetInstance().m_TimeUpdateHandle = pTimeUpdate;
        // Coroutines are started and stopped by method name, so stopping first makes a restart
        // replace the running loop instead of running two.
        GetInstance().StopCoroutine("DoUpdateTime");
        GetInstance().StartCoroutine("DoUpdateTime");
    }

    /// <summary>
    /// 停止计时 回调
    /// </summary>
    public static void StopUpdate()
    {
        GetInstance().m_InUpdate = false;
        GetInstance().StopCoroutine("DoUpdateTime");
    }

    /// <summary>
    /// 开始累计路程
    /// </summary>
    public static void StartRunRoad()
    {
        GetInstance().StopCoroutine("DoRunRoad");
        GetInstance().StartCoroutine("DoRunRoad");
    }

    /// <summary>
    /// 停止累计路程
    /// </summary>
    public static void StopRunRoad()
    {
        GetInstance().StopCoroutine("DoRunRoad");
    }

    /// <summary>
    /// 暂停
    /// </summary>
    /// <param name="pIsPuase"></param>
    public static void Puase(bool pIsPuase)
    {
        GetInstance().m_IsPuase = pIsPuase;
    }

    /// <summary>
    /// 当前倒计时
    /// </summary>
    public static float CurTime()
    {
        return GetInstance().m_CurTime;
    }

    /// <summary>
    /// 初始化
    /// </summary>
    void Init()
    {
        EventManager.RegisterEvent(EventKey.GKAddTime, AddTime, false);
    }

    #endregion

    #region 到计时

    private int m_CurTime;

    void DoStart(int pTime)
    {
        // A time of zero or less keeps the remaining time, so Start(0) resumes from where the
        // countdown stopped.
        if (pTime > 0) m_CurTime = pTime;
        StopCoroutine("DoDownTime");
        StartCoroutine("DoDownTime");
    }

    void DoStop()
    {
        StopCoroutine("DoDownTime");
    }

    IEnumerator DoDownTime()
    {
        // While paused, the count holds but the loop keeps waiting one second per pass.
        // GKStop(true) is called only when the count reaches zero; stopping the coroutine through
        // DoStop skips it.
        while (m_CurTime > 0)
        {
            if (!m_IsPuase)
            {
                m_CurTime--;

                if (m_CurTime <= 10)
                {
                    AudioManager.Instance.PlayAudio(226, -1f);
                }

                StoryManager.RemainTime(m_CurTime);
                EventManager.TriggerEvent(EventKey.GKProgress, false, m_CurTime);
            }

            yield return new WaitForSeconds(1);
        }

        GKManager.GKStop(true);
    }

    //加时
    void AddTime(params object[] pArgs)
    {
        // The first event argument must be a boxed float, and it is truncated when added. For
        // example, 2.7 adds 2 seconds.
        float addValue = (float)pArgs[0];
        m_CurTime += (int)addValue;
    }

    #endregion

    #region 计次数

    private TimeUpdate m_TimeUpdateHandle;
    private bool m_InUpdate;
    private float m_TimeDis;

    private IEnumerator DoUpdateTime()
    {
        while (m_InUpdate)
        {
            if (!m_IsPuase)
            {
                // The handler is called with true every m_TimeDis seconds unless paused.
                // StopUpdate clears the flag and also stops the coroutine.
                m_TimeUpdateHandle(true);
            }

            yield return new WaitForSeconds(m_TimeDis);
        }
    }

    /// <summary>
    /// 是否暂停
    /// </summary>
    private bool m_IsPuase;

    #endregion

    #region 累计路程

    /// <summary>
    /// 累计路程
    /// </summary>
    private IEnumerator DoRunRoad()
    {
        // Loops until StopRunRoad is called. It updates only when a player exists and the game
        // UI's progress bar is visible.
        while (true)
        {
            PlayerObject _player = PlayerManager.GetPlayer();
            if (_player != null)
            {
                RaceProgressBase raceProgress = UIManager.GetUI<UIGame>(true).progress;
                if (raceProgress != null && raceProgress.isVisible)
                {
                    raceProgress.OnUpdate(_player.GetPosition(), NPCManager.GetActorPointList());
                }
            }
            yield return new WaitForSeconds(0.2f);
        }
    }

    #endregion

}
