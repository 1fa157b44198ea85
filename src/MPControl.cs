using UnityEngine;

/// <summary>
/// 任务进度的控制管理
/// </summary>
public class MPControl : MonoBehaviour
{
    /// <summary>
    /// 任务UI的预设置物
    /// </summary>
    public Transform mpPrefab;
    /// <summary>
    /// 任务进度控制UI的父物体
    /// </summary>
    public Transform parent;
    /// <summary>
    /// 任务进度UI的列表
    /// </summary>
    System.Collections.Generic.List<MissionProgress> missions;
    /// <summary>
    /// 相对屏幕底部显示的距离
    /// </summary>
    public float bottomRelative = 0.3f;
    /// <summary>
    /// mpWidth, startPos and isCached are not used in the code shown.
    /// </summary>
    float mpWidth = 335;
    /// <summary>
    /// 2次显示的间隔时间
    /// </summary>
    public float interval = 0.5f;
    /// <summary>
    /// UI距离送中   起始显示的位置
    /// </summary>
    Vector3 startPos;
    /// <summary>
    /// 任务进度UI的个数
    /// </summary>
    int count;
    /// <summary>
    /// 任务进度 使能方法
    /// </summary>
    bool isEnable;
    /// <summary>
    /// 任务进度是否可见
    /// </summary>
    bool isVisible;
    /// <summary>
    /// 任务进度UI索引
    /// </summary>
    int index;
    /// <summary>
    /// 下一个任务进度
    /// </summary>
    float next;
    /// <summary>
    /// 唯一的任务进度控制类
    /// </summary>
    public static MPControl instance;
    /// <summary>
    /// 是否进行缓存
    /// </summary>
    bool isCached = false;

    /// <summary>
    /// 当在初始化的时候
    /// </summary>
    void Awake()
    {
        instance = this;
        OnLoad();
    }

    /// <summary>
    /// 加载 初始化任务进度UI列表
    /// </summary>
    public void OnLoad()
    {
        missions = new System.Collections.Generic.List<MissionProgress>(3);
    }

    /// <summary>
    /// 执行任务方法
    /// </summary>
    public void Begin()
    {
        // Begin does nothing unless isEnable was set; Reset clears it.
        if (isEnable)
        {
            index = 0;
            //计数大于0 并且 索引大于小于个数
            if (index < count)
            {
                // Becomes visible only when count is above zero.
                isVisible = true;
            }
        }
    }

    /// <summary>
    /// 添加任务
    /// </summary>
    void AddMission()
    {
        //实例化预构置物 任务进度UI
        Transform trans = Instantiate(mpPrefab) as Transform;
        UIGlobal.AddChild(trans, parent);
        //获取任务进度UI组件
        MissionProgress mp = trans.GetComponent<MissionProgress>();
        mp.isVisible = false;
        missions.Add(mp);
    }

    /// <summary>
    /// 任务进度UI更新方法，每帧被调用一次
    /// </summary>
    void Update()
    {
        //任务进度UI可以显示的情况下 并且 现在时间大于下一次时间和显示间隔 
        if (isVisible && Time.time >= next + interval)
        {
            next = Time.time;
            //任务进度UI开始消失 动画效果 设置开始消失位置
            missions[index].BeginDisappear(startPos);
            index++;
            //如果大于等于消失的的个数，那么例外
            if (index >= count)
            {
                isVisible = false;
            }
        }
    }

    /// <summary>
    /// 重置任务
    /// </summary>
    public void Reset()
    {
        // Reset runs on disable, so hiding the control stops any sequence that is playing.
        isVisible = isEnable = false;
        count = 0;
        next = 0;
        for (int i = 0; i < missions.Count; i++)
        {
            missions[i].Clear();
        }
    }

    /// <summary>
    /// 当在游戏界面不可以显示的情况下
    /// </summary>
    void OnDisable()
    {
        Reset();
    }
}
