/*
 * Builds and runs the sequence of monster waves for a level. SetWave reads a WaveGroup row and
 * parses its weighted wave table. It fills m_WaveList until both the minimum wave count and the
 * minimum monster count are met, then inserts boss waves at set positions. StartWave schedules
 * DoCreateWaveMonster through TimeManager, which takes the next WaveObject off the list and spawns
 * it. WaveObject calls StartWave again when its monsters are cleared or sent away. An empty list
 * with no living monsters ends the level through GKManager, unless SectionMgr.inSpecial is set.
 */
using System;
using System.Collections.Generic;


/// <summary>
/// 关卡刷怪辅助类
/// 用以随机取波次
/// </summary>
public class WaveDispose
{
    //随机得到一个刷怪信息
    public static MonsterBirthData GetRandomMBD(List<MonsterBirthData> pMonsterBirthDataList)
    {
        // Returns null on a null or empty list.
        if (pMonsterBirthDataList == null || pMonsterBirthDataList.Count <= 0)
        {
            return null;
        }

        //各个波次相加的总和
        int addProb = 0;

        foreach (MonsterBirthData mbData in pMonsterBirthDataList)
        {
            addProb += mbData.prob;
        }

        // The draw runs from 1 up to the weight total, and the first entry whose running total
        // reaches it is returned. With weights 2 and 3, the draw is 1 to 5: values 1 to 2 pick the
        // first entry and 3 to 5 the second.
        int randomValue = UnityEngine.Random.Range(1, addProb+1);
        int tmpNum = 0;
        foreach (MonsterBirthData mbData in pMonsterBirthDataList)
        {
            tmpNum += mbData.prob;
            if (tmpNum >= randomValue)
            {
                return mbData;
            }
        }

        // Reached when no running total reaches the draw, for example when every weight is zero.
        // Random.Range(1, 1) returns 1, so a zero total ends here with the last entry.
        return pMonsterBirthDataList[pMonsterBirthDataList.Count-1];
    }

}


/// <summary>
/// 刷怪波次及其权重
/// </summary>
public class MonsterBirthData
{
    public int waveId;
    /// <summary>
    /// A relative weight summed by GetRandomMBD, not a percentage.
    /// </summary>
    public int prob;

    public MonsterBirthData(int pWaveId, int pProb)
    {
        waveId = pWaveId;
        prob = pProb;
    }
}


/// <summary>
/// 关卡刷怪管理类
/// </summary>
public class WaveMgr : ManagerBase
{
	private float m_MinSpeed;
	private float m_MaxSpeed;
	
	private float m_HpArg;
	private float m_AttackArg;
	private float m_DefendArg;

	private int m_MinWave;
	private int m_MinMCount;

	


	private float m_WaveTimeDis;
	/// <summary>
	///  一轮波次的类
	/// </summary>
	private WaveObject m_CurWaveObj;
	/// <summary>
	/// 波次记数器
	/// </summary>
	private int m_WaveIndex;
	/// <summary>
	/// 是否在关卡中
	/// </summary>
	private bool m_InWave;
	/// <summary>
	/// 关卡波次列表
	/// </summary>
	public List<WaveObject> m_WaveList;
	/// <summary>
	/// 是否暂停 
	/// </summary>
	private bool m_InPause;

	private float m_waveTime;

	private WaveGroup m_WaveGroup;



	/// <summary>
	/// A single shared instance. Init must run before SetWave, because m_WaveList is only created
	/// in Init.
	/// </summary>
	public static readonly WaveMgr Instance = new WaveMgr ();
	
	public override void Init ()
	{
		base.Init ();
		
		m_WaveList = new List<WaveObject> ();

	}
	
	public void SetWave (int pWaveGroupId)
	{
		WaveGroup wg = CsvTable<WaveGroup>.GetRow (pWaveGroupId);
		// An unknown group id returns here and leaves all current wave state unchanged.
		if (wg == null) {
			return;
		}
		m_WaveGroup = wg;

		// State is reset before the lists are built, because SetMonsterBirthData appends to
		// m_WaveList and reads m_MinWave, m_MinMCount and m_WaveGroup.
		m_InWave = true;
		m_WaveIndex = 0;
		m_CurWaveObj = null;
		m_WaveList.Clear ();
		
		m_MinSpeed = wg.MinSpeed;
		m_MaxSpeed = wg.MaxSpeed;
		
		m_HpArg = wg.HpArg;
		m_AttackArg = wg.AttackArg;
		m_DefendArg = wg.DefendArg;
		
		m_MinWave = wg.MinWave;
		m_MinMCount = wg.MinMCount;
		m_WaveTimeDis = wg.WaveTimeDis;
		
		//随机刷敌逻辑
		//1.根据最小波次以及怪物数量建立一套完整的波次数据
		//2.可重复的波次不能重复
		//3.Boss波次插入一定数量的波次后面
		SetMonsterBirthData (wg.MonsterBirthData);
		// Boss waves are added after the random waves exist, because their positions index into
		// the list already built.
		SetBossBirthData (wg.BossBirthData);

	}
	
	/// <summary>
	/// 开始一波敌兵
	/// </summary>
	public void StartWave ()
	{
		// With nothing left to schedule, the level ends only once the current wave has no living
		// monsters. Until then, the wave's last removal calls StartWave and reaches here again.
		if (m_WaveList.Count <= 0) {
			if (m_CurWaveObj == null || m_CurWaveObj.GetLessMonsterCount() <= 0) {
				if(!SectionMgr.inSpecial)
				{
				GKManager.GKStop(false);
				}
			}
			return;
		}
		
		m_WaveIndex++;
		float wavetime = 0f;
		// With no current wave, or a current wave whose own delay is negative, the group delay
		// m_WaveTimeDis is used instead.
		if (m_CurWaveObj == null || m_CurWaveObj.WaveTimeDis () < 0f) {
			wavetime = m_WaveTimeDis;
		} else {
			wavetime = m_CurWaveObj.WaveTimeDis ();
		}
        // Any pending DoCreateWaveMonster callback is cleared before a new one is added.
        TimeManager.RemoveTimeBack(DoCreateWaveMonster);
		m_waveTime = wavetime;
        // 2 is added when only one wave is left to schedule; for example, a delay of 5 becomes 7.
        if (m_WaveList.Count == 1)
        {
            m_waveTime += 2;
        }
		// m_WaveIndex goes with the callback so that DoCreateWaveMonster can reject a callback
		// meant for another wave index.
		TimeManager.AddTimeBack (DoCreateWaveMonster, 0, m_waveTime, 1, m_WaveIndex);
	}

     
    /// <summary>
    /// 清除其出生的怪物 目前是剧情特效使用
    /// </summary>
    /// <param name="args"></param>
    public void ClearOrtherWave(object[] args = null)
    {
        // Only queued waves are dropped; the current wave and its monsters remain. LeaveSpecial
        // runs once after 0.33 and removes its own callback.
        m_WaveList.Clear();
        FxLoder fxloader = new FxLoder();
        fxloader.LoadFx(1029, null, 1f, true);
        TimeManager.AddTimeBack(LeaveSpecial, 0, 0.33f, 1);
    }
	/// <summary>
	/// 刷新怪物属性
	/// </summary>
	/// <param name="pMonsterObject">P monster object.</param>
	public void RefreshMonsterBaseData (MonsterObject pMonsterObject)
	{
		if (pMonsterObject == null) {
			return;
		}
		pMonsterObject.SetMonsterBaseData (m_HpArg, m_AttackArg, m_DefendArg);
	}
	
	/// <summary>
	/// 创建怪物们
	/// </summary>
	/// <param name="pArgs">是否符合波次规定，若不同为发现错误</param>
	void DoCreateWaveMonster (object[] pArgs)
	{
		if (!m_InWave) {
			return;
		}
		
		if (m_WaveIndex != ( int )pArgs [0]) {
			UnityEngine.Debug.LogError ("wave index is not fix(waveIndex:"
				+ m_WaveIndex + ", param:" + pArgs [0]);
			return;
		}
		
		//暂停处理
		if (m_InPause) {
			// While paused, the same index is rescheduled with the same delay, so the spawn is
			// retried until Pause(false) is called.
			TimeManager.AddTimeBack (DoCreateWaveMonster, 0, m_waveTime, 1, m_WaveIndex);
			return;
		}
		if (m_WaveList.Count <= 0) {
			StartWave ();
			return;
		}
		// The previous wave is released only when the next one spawns, so its monster list stays
		// in use until then.
		if (m_CurWaveObj != null) {
			m_CurWaveObj.Release ();
		}
		m_CurWaveObj = m_WaveList [0];
		m_WaveList.RemoveAt (0);
		m_CurWaveObj.CreateMonster ();
	}
	
	
	/// <summary>
	/// 移除怪物
	/// </summary>
	/// <param name="pMonsterId">怪物id</param>
	public void RemoveMonster (int pMonsterId)
	{
		if (m_CurWaveObj != null) {
			m_CurWaveObj.RemoveMonster (pMonsterId);
		}
	}
	

	
	/// <summary>
	/// 波次停止
	/// </summary>
	public void WaveStop ()
	{
		m_InWave = false;
		if (m_CurWaveObj != null) {
			m_CurWaveObj.Release ();
		}
		
		m_CurWaveObj = null;
		
		if (m_WaveList != null) {
			m_WaveList.Clear ();
		}
	}
	
	
	#region 随机刷敌逻辑
	
	
	private void SetMonsterBirthData (string pMonsterBirthData)
	{
		if (string.IsNullOrEmpty (pMonsterBirthData)) {
			return;
		}
		string[] mbdArr = pMonsterBirthData.Split (';');
		MonsterBirthData[] mmbdArr = new MonsterBirthData[mbdArr.Length];
		int prob = 0;
		int wid = 0;
		MonsterBirthData mbd = null;
		for (int i = 0; i < mbdArr.Length; i++) {
			string[] st = mbdArr [i].Split (':');
			// Each entry separated by ';' is read as waveId:weight, for example "101:3;102:1".
			// When a number fails to parse, TryParse leaves 0.
			int.TryParse (st [0], out wid);
			int.TryParse (st [1], out prob);
			mbd = new MonsterBirthData (wid, prob);
			mmbdArr [i] = mbd;
		}
		
		int curMCount = 0;
		WaveObject wo = null;
		mbd = null;
		MonsterBirthData lastMbd = null;
		int repeatNum = 0;
		
		List<MonsterBirthData> list = new List<MonsterBirthData> ();
		bool removeLast = false;
		// Waves keep being added until both minimums hold. With m_MinWave 3, m_MinMCount 20 and
		// waves of 5 monsters, it stops after 4 waves.
		while (m_WaveList.Count < this.m_MinWave || curMCount < this.m_MinMCount) {
			GetMonsterBirthDataList (list, mmbdArr, lastMbd, removeLast);
			// When the table has one entry, leaving out the last pick empties the list, so the
			// full table is used instead.
			if (list.Count <= 0) {
				GetMonsterBirthDataList (list, mmbdArr, lastMbd, false);
			}
			mbd = WaveDispose.GetRandomMBD (list);
			// FixMonsterCount rolls this wave's monster counts and lanes now, at build time, and
			// returns the total it adds.
			wo = new WaveObject (mbd.waveId);
			curMCount += wo.FixMonsterCount ();
			m_WaveList.Add (wo);
			//重复处理
			if (m_WaveGroup.RepeatCount < 0) {
				removeLast = false;
			} else {
				// The comparison is by reference, which works because every pick comes from the
				// same mmbdArr entries.
				if (lastMbd == mbd) {
					repeatNum++;
				} else {
					repeatNum = 0;
				}
				// After RepeatCount consecutive repeats, the next draw excludes that entry once.
				// With RepeatCount 1, the same wave appears at most twice in a row. With
				// RepeatCount 0, the exclusion applies after every pick, so the next wave always
				// differs; a single-entry table then falls back to its only entry.
				if (repeatNum >= m_WaveGroup.RepeatCount) {
					repeatNum = 0;
					removeLast = true;
				} else {
					removeLast = false;
				}
			}
			lastMbd = mbd;
		}
	}
	
	
	/// <summary>
	/// 取得波次刷新的数据
	/// </summary>
	/// <returns>The monster birth data list.</returns>
	/// <param name="pList">P list.</param>
	/// <param name="pBaseList">P base list.</param>
	private void GetMonsterBirthDataList (List<MonsterBirthData> pList, MonsterBirthData[] pBaseList, MonsterBirthData pLast, bool pRemoveLast)
	{
		// pList is cleared first so the same list can be reused across draws. pLast is left out
		// only when pRemoveLast is true.
		pList.Clear ();
		foreach (MonsterBirthData mbd in pBaseList) {
			if (pRemoveLast == true) {
				if (mbd == pLast) {
					continue;
				} else {
					pList.Add (mbd);
				}
			} else {
				pList.Add (mbd);
			}
			
			
		}
	}
	
	
	/// <summary>
	/// 设置Boss数据
	/// </summary>
	/// <param name="pBossData">P Boss data.</param>
	private void SetBossBirthData (string pBossData)
	{
		if (string.IsNullOrEmpty (pBossData)) {
			return;
		}
		string[] bbdArr = pBossData.Split (';');
		int addIndex = 0;
		int wid = 0;
		WaveObject wo = null;
		for (int i = 0; i < bbdArr.Length; i++) {
			string[] st = bbdArr [i].Split (':');
			int.TryParse (st [0], out wid);
			int.TryParse (st [1], out addIndex);
			wo = new WaveObject (wid);
			wo.FixMonsterCount ();
			// An index of 0 or less, or one at or past the list end, appends the boss wave. With 5
			// waves, index 2 puts it third and index 5 appends it. Boss monsters are not added to
			// curMCount.
			if (addIndex <= 0 || addIndex >= m_WaveList.Count) {
				m_WaveList.Add (wo);
				continue;
			}
			m_WaveList.Insert (addIndex, wo);
		}
	}
	#endregion
	
	//新的状态取消触发
	void LeaveSpecial(object[] args)
    {
        SectionMgr.LevelSpecial();
        TimeManager.RemoveTimeBack(LeaveSpecial);
	}	
    /// <summary>
    /// 暂停控制
    /// </summary>
    /// <param name="pIsPause"></param>
    public void Pause(bool pIsPause)
    {
        // DoCreateWaveMonster checks this flag only when its callback fires. Waves that are
        // already spawned and their TryAwayWave timers go on unaffected.
        m_InPause = pIsPause;
    }
}
