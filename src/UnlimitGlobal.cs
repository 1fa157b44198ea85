using System.Diagnostics;

/// <summary>
/// 无限给出的游戏属性选择参数并负责获取
/// </summary>
public class UnlimitGlobal
{
    /// <summary>
    /// A single eager instance; the private constructor blocks any others.
    /// </summary>
    public static readonly UnlimitGlobal instance = new UnlimitGlobal();

    UnlimitGlobal() {
		propEnhances = new UnlimitEnhance();
    }

	#region 己方汽车
	public bool isSelfRunup;//己方是否使用跑手
	public RunupInfo selfRunup;//玩家车辆状态
	#endregion

	#region 道具跑手
	public RunupInfo propRunup;//道具的跑手
	#endregion

	#region 好友车
	public bool isFriendRunup { get { return friendRunup != null; } }
	public RunupInfo friendRunup;
	#endregion

	/// <summary>
	/// 加载
	/// </summary>
	public void Load()
	{
		// Auto-use runs first, so buffProps holds this run's props before the check below.
		propEnhances.AutoUse();
		int index = Save.GetCarData().selected;
		selfRunup = new RunupInfo(PlayerInfo.GetPlayerStatus(index));
		isSelfRunup = false;
		int p = Save.GetCarData().jieLi;
		if (p > 0)//已经装备结财神
		{
			// Key 1006 is read through the indexer and fails if that key is not there; IsUseProp
			// uses TryGetValue instead.
			isSelfRunup = propEnhances.buffProps[1006];
			if (isSelfRunup)
			{
				// jieLi holds a car id here, used to build the prop runner.
				propRunup = new RunupInfo(PlayerInfo.GetPlayerStatus(p));
			}
		}
	}

	public void Destroy()
	{
		// selfRunup is left alone; Load builds it again each time.
		propRunup = null;
		friendRunup = null;
	}

	//加载对面对手信息
	[Conditional("UNITY_EDITOR")]
	void GenerateFriendCar(ref RunupInfo info)
	{
		NetSave friendStatus = new NetSave();
		friendStatus.car.id = 6;
		friendStatus.racerName = "大草包";
		friendRunup = new RunupInfo(friendStatus, 1, 1000);
	}

	/// <summary>
	/// 判断道具是否使用
	/// </summary>
	/// <returns><c>true</c>, if use prop was ised, <c>false</c> otherwise.</returns>
	/// <param name="id">道具id</param>
	public bool IsUseProp(int id)
	{
		bool v;
		propEnhances.buffProps.TryGetValue(id, out v);
		return v;
	}

	/// <summary>
	/// 玩家加强型
	/// </summary>
	public UnlimitEnhance propEnhances;
}

/// <summary>
/// 跑手
/// </summary>
public class RunupInfo
{
	public NetSave data;
	public int pt;//点数
	public int price;

	/// <summary>
	/// 跑手
	/// </summary>
	/// <param name="data">玩家数据.</param>
	/// <param name="pt">点数</param>
	/// <param name="price">价格</param>
	public RunupInfo(NetSave data, int pt = 1, int price = 0)
	{
		// Only data is kept; pt and price are taken but never stored.
		this.data = data;
	}
}
