using System;
using System.Collections.Generic;


/// <summary>
/// 怪物波次数据容器
/// </summary>
class WaveData
{
	/// <summary>
	/// 怪物id
	/// </summary>
	public int monsterId;
	/// <summary>
	/// 怪物数量
	/// </summary>
	public int monsterCount;
	/// <summary>
	/// 怪物对应的出生车道
	/// </summary>
	public int laneIndex;
	
	public WaveData (int pMonsterId, int pMonsterCount, int pLaneIndex)
	{
		monsterId = pMonsterId;
		monsterCount = pMonsterCount;
		laneIndex = pLaneIndex;
	}
}
//关卡执行波次对象
/// <summary>
/// 控制一个波次，通过构造函数传递宏观的参数,
/// </summary>
public class WaveObject
{
	
	/// <summary>
	/// 此波次怪的数量
	/// </summary>
	private int m_MonsterCount;
	/// <summary>
	/// 波次id
	/// </summary>
	private int m_WaveId;
	/// <summary>
	/// 地图配置中参与计算的一波怪物配置信息
	/// </summary>
	private Wave m_Wave;
	/// <summary>
	/// 已创建的怪物的列表
	/// </summary>
	private List<int> m_MonsterList;
	/// <summary>
	/// 关卡怪物数据列表
	/// </summary>
	private List<WaveData> m_WaveDataList;
	
	
	public WaveObject (int pWaveId)
	{
		m_WaveId = pWaveId;
		
		m_MonsterList = new List<int> ();
		m_WaveDataList = new List<WaveData> ();
	}

	/// <summary>
	/// 准备阶段计算波次怪物总数
	/// </summary>
	public int FixMonsterCount ()
	{
		
		m_Wave = CsvTable<Wave>.GetRow (m_WaveId);
		if (m_Wave == null) {
			return 0;
		}
		bool isRandom = m_Wave.LaneRandom != 0;
		
		
		// The five lanes 0-4. Random lanes are drawn without replacement, so at most five monster
		// columns fit in a wave.
		List<int> lanelist = new List<int>{0,1,2,3,4};
		AddMonsterData (m_Wave.MId_1, 0, isRandom, lanelist);
		AddMonsterData (m_Wave.MId_2, 1, isRandom, lanelist);
		AddMonsterData (m_Wave.MId_3, 2, isRandom, lanelist);
		AddMonsterData (m_Wave.MId_4, 3, isRandom, lanelist);
		AddMonsterData (m_Wave.MId_5, 4, isRandom, lanelist);
		
		
		
		return m_MonsterCount;
	}
	
	/// <summary>
	/// 运行阶段根据预先计算的波次怪物数据实际刷怪
	/// </summary>
	public void CreateMonster ()
	{
	
		MonsterObject monsterObj = null;
		
		foreach(WaveData wd in m_WaveDataList)
		{
			//首只怪物的位置，单波次固定初始位置
			float dis = ToolMath.GetRandomValue (m_Wave.FirstDis);
			
			for (int j = 0; j < wd.monsterCount; j++) {
				float tmpx = SceneDispose.LanePointList [wd.laneIndex];
				if (j != 0) {
					dis += ToolMath.GetRandomValue (m_Wave.MDis);
				}
				monsterObj = MonsterMgr.Instance.CreateMonster (wd.monsterId);
				monsterObj.SetPosition (new UnityEngine.Vector3 (tmpx, 0.0f, dis));
				monsterObj.SetMoveSpeed (m_Wave.MoveIn);
				monsterObj.SetAwaySpeed (m_Wave.MoveOut);
				
				monsterObj.MoveLen (m_Wave.StopLen);
				
				WaveMgr.Instance.RefreshMonsterBaseData (monsterObj);
				m_MonsterList.Add (monsterObj.GetMonsterId ());
			}
		}
		
		//一段时间后尝试先走l
		TimeManager.AddTimeBack (TryAwayWave, 0, m_Wave.StopTime, 1);
	}
	
	//移除怪物
	//传进来的是怪物ID
	/// <summary>
	/// 移除怪物
	/// </summary>
	/// <param name="pMonsterId">怪的ID</param>
	public void RemoveMonster (int pMonsterId)
	{
		// Ids from released waves or other sources are ignored.
		if (!m_MonsterList.Contains (pMonsterId)) {
			return;
		}
		
		m_MonsterList.Remove (pMonsterId);
		if (m_MonsterList.Count <= 0) {
			//移除后如果已经扫空，则尝试先走一波
			TimeManager.RemoveTimeBack (TryAwayWave);
			WaveMgr.Instance.StartWave ();
		}
	}
	public int GetLessMonsterCount()
	{
		return m_MonsterList.Count;
	}
	
	//-----------------以下是私有方法==：）
	MonsterObject AddMonster (WaveData pWaveData)
	{
		return null;
	}
	
	
	/// <summary>
	/// 配置文件内容转换为运行数据
	/// </summary>
	/// <param name="pStrData">P string data.</param>
	/// <param name="pLaneIndex">P lane index.</param>
	/// <param name="pIsRandom">P is random.</param>
	/// <param name="pLaneList">P lane list.</param>
	void AddMonsterData (string pStrData, int pLaneIndex, bool pIsRandom, List<int> pLaneList)
	{
		
		if (string.IsNullOrEmpty (pStrData)) {
			return;
		}
		
		string[] xx = pStrData.Split (';');
		int monsterId = 0;
		int.TryParse (xx [0], out monsterId);
		string monLen = "";
		// A missing count part defaults to exactly one monster. A count part with no comma is both
		// the lower and the upper bound.
		if (xx.Length < 2) {
			monLen = "1,1";
		}else{
		monLen = xx [1];
			}
		
		string[] yy = monLen.Split (',');
		int min = 0;
		int max = 0;
		int.TryParse (yy [0], out min);
		int.TryParse (yy [yy.Length - 1], out max);
		
		// The upper bound is inclusive: "2,4" yields 2, 3 or 4 monsters.
		int monsterCount = UnityEngine.Random.Range (min, max + 1);
		m_MonsterCount += monsterCount;
		
		int laneIndex;
		//如果随机需要进行车道随机，如果不随机，则直接取参数值
		if (pIsRandom) {
			int laneMIndex = UnityEngine.Random.Range (0, pLaneList.Count);
			pLaneIndex = pLaneList [laneMIndex];
			pLaneList.RemoveAt (laneMIndex);
		} else {
			// Without random lanes, each column keeps its own lane and the lane list is not consumed.
			pLaneIndex = pLaneList [pLaneIndex];
		}
		
		WaveData wd = new WaveData (monsterId, monsterCount, pLaneIndex);
		m_WaveDataList.Add (wd);
	}
	
	
	/// <summary>
	/// 尝试让剩余的怪物都先走
	/// </summary>
	/// <param name="pParams">P parameters.</param>
	private void TryAwayWave (object[] pParams)
	{
		// Guards against calls after Release has nulled the list.
		if (m_MonsterList == null) {
			return;
		}
		
		MonsterObject mo = null;
		foreach (int id in m_MonsterList) {
			mo = MonsterMgr.Instance.GetMonster (id);
			if (mo != null) {
				mo.Away ();
			}
		}
		WaveMgr.Instance.StartWave();
	}
	
	
	/// <summary>
	/// 关卡下一波靠计算结束时间得到
	/// </summary>
	/// <returns>The time dis.</returns>
	public float WaveTimeDis ()
	{
		return m_Wave.WaveTimeDis;
	}
	
	/// <summary>
	/// 波次释放
	/// </summary>
	public void Release ()
	{
		// After Release, WaveTimeDis and CreateMonster would dereference null, so a released wave
		// must not be reused.
		m_Wave = null;
		m_MonsterList = null;
		m_WaveDataList = null;
	}
}
