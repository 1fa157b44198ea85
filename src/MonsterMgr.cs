/*
 * Singleton registry of live monsters keyed by sequential IDs; Init must run before any create,
 * delete or pause because it allocates the dictionary. Deletion releases the monster and also
 * tells WaveMgr, and pausing fans out to every stored monster and then to WaveMgr.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 怪物管理
/// </summary>
public class MonsterMgr : ManagerBase {
	//创建怪物管理单件
	public static readonly MonsterMgr Instance = new MonsterMgr();

	//管理怪物
	private Dictionary<int, MonsterObject> m_MonsterDict;
	
	////当前怪物ID
	private int m_MonsterIndex;

	private bool m_IsPause;

	/// <summary>
	/// 初始化
	/// </summary>
	public override void Init() {
		base.Init();
		//管理怪物初始化
		m_MonsterDict = new Dictionary<int, MonsterObject>();
	}
	
	/// <summary>
	/// 创建怪物
	/// </summary>
	public MonsterObject CreateMonster( int pMonsterTempleId ) {
		//增加怪物ID
		m_MonsterIndex ++;
		//创建怪物
		MonsterObject npc = new MonsterObject (m_MonsterIndex,pMonsterTempleId);
		
		// IDs start at 1 because the counter is incremented before use, so each Add gets a fresh
		// key until ClearAllMonster resets the counter.
		m_MonsterDict.Add(m_MonsterIndex,npc);

		return npc;
	}
	
	/// <summary>
	/// 根据怪物id获取怪物
	/// </summary>
	public MonsterObject GetMonster(int pMonsterId){
		MonsterObject npc = null;
		m_MonsterDict.TryGetValue(pMonsterId,out npc );

		return npc;
	}

	/// <summary>
	/// 根据怪物id删除怪物
	/// </summary>
	public void DeleteMonster(int pMonsterId){
		MonsterObject obj = null;
		if( m_MonsterDict.TryGetValue(pMonsterId, out obj )) {
			if(obj != null)
				obj.Release();
			m_MonsterDict.Remove(pMonsterId);
		}
		
		// WaveMgr is notified even when the ID was not in the dictionary.
		WaveMgr.Instance.RemoveMonster (pMonsterId);//删除管理
	}

	/// <summary>
	/// 删掉场景中所有怪物
	/// </summary>
	public void ClearAllMonster(){
		if (m_MonsterDict == null)
			return;
		
		foreach (MonsterObject obj in m_MonsterDict.Values) {
			if (obj != null)
				obj.Release();
		}
		m_MonsterDict.Clear();

		// After a clear, IDs are handed out from 1 again.
		m_MonsterIndex = 0;

		//移除怪物资源
		AssetManager.UnloadGroup (3);
	}

	#region 延迟删除怪物
	/// <summary>
	/// 延迟删除怪物
	/// </summary>
	public void TryDeletNpcAfterTime(object[] pArgs){
		if( pArgs == null || pArgs.Length <= 0 )
			return;

		// pArgs[0] must be a boxed int; any other type throws on this unboxing cast.
		int npcId = (int)pArgs[0];

		DeleteMonster (npcId);
	}
	#endregion

	#region 怪物移动暂停管理

	/// <summary>
	/// 暂停移动、旋转
	/// </summary>
	public void Pause(bool pIsPause) {
		//设置暂停
		m_IsPause = pIsPause;
		//播放控制
		foreach (MonsterObject obj in m_MonsterDict.Values) {
			if(obj != null)
				obj.Pause(pIsPause);
		}

		//暂停当前波数管理
		WaveMgr.Instance.Pause (pIsPause);
	}

	public bool IsPause(){
		return m_IsPause;
	}
	#endregion


}
