using UnityEngine;

/// <summary>
/// 玩家的信息类
/// </summary>
public static class PlayerInfo
{
	/// <summary>
	/// 汽车模型编号
	/// </summary>
	public static int carModelId = 0;
	/// <summary>
	/// The Old fields are not written here; they keep their old values until other code sets them.
	/// </summary>
	public static int carModelIdOld = 0;

	public static int carTransormID = 0;
	/// <summary>
	/// 玩家载入游戏选择汽车编号
	/// </summary>
	public static int carSelected = 0;
	public static int carSelectedOld = 0;

	#region 载入车 改装件 车女

	/// <summary>
	/// 汽车自己的属性
	/// </summary>
	public static CarProperty carProperty { get; private set; }
	/// <summary>
	/// These shortcuts read carProperty, which stays null until UseCar has run.
	/// </summary>
	public static int ack { get { return carProperty.atk; } }
	public static int maxSpeed { get { return carProperty.ms; } }
	public static int acc { get { return carProperty.acc; } }
	public static int hp { get { return carProperty.hp; } }

	public static int zhanLi{ get; private set; }
	/// <summary>
	/// 外层轮胎罩子 是否开启 显示
	/// </summary>
	public static bool isExtraPartVisible { get; private set; }

	/// <summary>
	/// 使用汽车（返回所使用的汽车ID）。
	/// </summary>
	/// <param name="id">汽车ID</param>
	/// <param name="lv">汽车等级</param>
	/// <returns>
	/// 所使用汽车的ID。
	/// </returns>
	public static int UseCar(int id = -1, int lv = 1)
	{
		CarSave c = Save.GetCarData();
		//获取汽车的编号ID  如果汽车的编号ID小于0 重新赋值为所选择的汽车ID
		bool isDefaultID = id < 0;
		int idCache = id;
		int lvCache = 1;
		if (isDefaultID)
		{
			idCache = c.selected;
		}
		OwnCar one = c.FindOwn(idCache);
		if (isDefaultID)
		{
			if (one != null)
			{
				// An id that is not owned keeps level 1.
				lvCache = one.lv;
			}
		}
		else
		{
			lvCache = lv;
		}
		if (one != null)
		{
			// When the car is not owned, the extra-part flag keeps its value from the last car
			// used.
			isExtraPartVisible = one.isExtraPartVisible;
		}

		carProperty = CarGlobal.LoadEnhance(idCache, lvCache);

		// The id must have a Car table row for the model and transform ids.
		Car rowCar = CsvTable<Car>.GetRow(idCache);
		carModelId = rowCar.ModelID;
		carTransormID = rowCar.TransformID;
		return idCache;//返回车辆ID
	}

	public static PJImprove pjImprove;
	/// <summary>
	/// 使用改装件
	/// </summary>
	/// <param name="car">拥有的汽车</param>
	public static void UsePeiJian(OwnCar car)
	{
		// Reuses one instance; Clear resets it to empty, so a null car leaves no part bonuses.
		if (pjImprove == null) pjImprove = new PJImprove();
		pjImprove.Clear();
		if (car != null)
			pjImprove.Load(car.improves);
	}

	public static GirlTech girlTech;
	/// <summary>
	/// 使用车女
	/// </summary>
	/// <param name="save">拥有的车女</param>
	public static void UseGirl(OwnGirl save)
	{
		// A new instance every time, so a null girl gives buffID 0 and cd 0 and isEnable reads
		// false.
		girlTech = new GirlTech();
		if (save == null) return;

		int id = save.id;

		TechGirl row = CsvTable<TechGirl>.GetRow(id);
		girlTech.girl = id;
		girlTech.buffID = row.BuffID;
		girlTech.cd = UITechGirl.loader.GetEnhance(id, save.lv).cd;
	}
	#endregion

	/// <summary>
	/// 获取配件参数
	/// </summary>
	/// <param name="pKey">配件Key.</param>
	/// <param name="pValueIndex">值标记</param>
	/// <param name="pDefault">默认值</param>
	public static float GetPjProperty(int pKey, int pValueIndex = 0, float pDefault = 0)
	{
		// Needs UsePeiJian or UseRunup to have created pjImprove first.
		return pjImprove.Get(pKey, pValueIndex, pDefault);
	}

	/// <summary>
	/// 使用
	/// </summary>
	/// <param name="gt">游戏类型</param>
	/// <param name="carID">使用车判断ID</param>
	/// <param name="carLv">汽车等级</param>
	public static void Use(GameType gt, int carID = -1, int carLv = 1)
	{
		// The game type is set before loading, since later steps such as UnlimitGlobal read
		// UIGame.gt.
		UIGame.gt = gt;
		int useCarID = UseCar(carID, carLv);//获取正在使用的汽车ID
		OwnCar useOwnCar = Save.GetCarData().FindOwn(useCarID);
		// The owned car is found again by the returned id, because UseCar may have swapped -1 for
		// the selected car.
		UsePeiJian(useOwnCar);
		GirlSave girlSave = Save.GetGirlData();
		int id = girlSave.selected;
		UseGirl(girlSave.FindOwn(id));
		if (gt == GameType.Infinite)
		{
			//无尽模式下 量化玩家属性
			UnlimitGlobal.instance.Load();
		}
	}

	/// <summary>
	/// 根据经典对决 使用模拟的跑手属性
	/// </summary>
	/// <param name="save">网络数据保存者</param>
	public static void UseRunup(NetSave save)
	{
		UseCar(save.car.id, save.car.lv);
		// Part bonuses come from the network data, not from the local car save; pjImprove must
		// already exist.
		pjImprove.Load(save.pjs);
	}

	/// <summary>
	/// 获取玩家所使用汽车的玩家玩家属性
	/// </summary>
	/// <param name="carID">汽车ID</param>
	public static NetSave GetPlayerStatus(int carID)
	{
		NetSave info = new NetSave();
		CarSave c = Save.GetCarData();
		// The car must be owned, because its improves and lv are read without a null check.
		OwnCar car = c.FindOwn(carID);
		info.car = car;
		var pros = new PJChildProperty[car.improves.Count];
		int i = 0;
		foreach (var one in car.improves)
		{
			pros[i] = one.Value;
			i++;
		}
		info.pjs = pros;
		//-------------------------------------------
		GirlSave g = Save.GetGirlData();
		int gid = g.selected;
		OwnGirl one2 = g.FindOwn(gid);
		info.girl = one2;
		TechGirl row = CsvTable<TechGirl>.GetRow(gid);
		// Uses head 511 when the selected girl has no table row.
		info.headID = row == null ? 511 : row.HeadID;
		//--------------------------------------------
		info.racerName = Save.GetPlayerData().name;
		info.carID = carID;

		CarEnhanceProperty power = CarGlobal.LoadEnhance(carID, car.lv);
		info.ms = power.ms;
		info.acc = power.acc;
		// Power is computed once and cached; it is recomputed only when it is still zero or less
		// or when UpdateZhanLi is called.
		if (zhanLi <= 0) UpdateZhanLi();
		info.ZhanLi = zhanLi;
		return info;
	}

	/// <summary>
	/// 获取当前玩家所使用汽车的玩家玩家属性
	/// </summary>
	public static NetSave GetCurStatus()
	{
		return GetPlayerStatus(Save.GetCarData().selected);
	}

	public static void UpdateZhanLi()
	{
		zhanLi = CarGlobal.GetPlayerZhanLi();
	}

	/// <summary>
	/// 配件属性类
	/// </summary>
	public class PJImprove
	{
		PJChildProperty[] properties;

		public PJImprove()
		{ }

		/// <summary>
		/// 清空
		/// </summary>
		public void Clear()
		{
			// An empty array, not null, so Get returns the default instead of failing.
			properties = new PJChildProperty[0];
		}

		/// <summary>
		/// 载入
		/// </summary>
		/// <param name="datas">数据.</param>
		public void Load(PJChildProperty[] datas)
		{
			properties = datas;
		}

		/// <summary>
		/// 载入
		/// </summary>
		/// <param name="improves">数据字典</param>
		public void Load(System.Collections.Generic.Dictionary<string, PJChildProperty> improves)
		{
			int count = improves.Count;
			properties = new PJChildProperty[count];
			int index = 0;
			foreach (var pair in improves)
			{
				properties[index++] = pair.Value;
			}
		}

		/// <summary>
		/// 获取配置数据- 以此表的Value值做为配置值
		/// </summary>
		/// <param name="key">配件属性Key值</param>
		/// <param name="pIndex">配件值数组下标</param>
		/// <param name="pDefault">默认值</param>
		public float Get(int key, int pIndex = 0, float pDefault = 0)
		{
			foreach (var pro in properties)
			{
				// Only the first entry with a matching id counts; an index out of range gives the
				// default rather than another match.
				if (pro.pID == key)
				{
					if (pIndex < pro.values.Length)
					{
						return pro.values[pIndex];
					}
					break;
				}
			}
			return pDefault;
		}
	}
}

/// <summary>
/// 玩家气女信息类
/// </summary>
public class GirlTech
{
	/// <summary>
	/// 车女ID
	/// </summary>
	public int girl;
	/// <summary>
	/// 技能ID
	/// </summary>
	public int buffID;
	/// <summary>
	/// 技能CD
	/// </summary>
	public float cd;

	/// <summary>
	/// 判断车女的条件
	/// </summary>
	/// <value><c>true</c> if is enable; otherwise, <c>false</c>.</value>
	public bool isEnable { get { return buffID > 0 && cd > 0; } }
}
