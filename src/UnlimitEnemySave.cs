/*
 * Saved enemy requests keyed by the enemy ID as text; GetSaveData converts the int ID and returns
 * null when no entry exists.
 */
using System.Collections.Generic;
public class UnlimitEnemySave : SaveBase {
	public Dictionary<string, EnemyGetRequest> m_UnlimitEnemyDataDic;
	public override void Init()
	{
		base.Init();
		m_UnlimitEnemyDataDic = new Dictionary<string, EnemyGetRequest>();
    }
	
	public EnemyGetRequest GetSaveData(int RaceEnemyID)
	{
		EnemyGetRequest data = null;
		if(!m_UnlimitEnemyDataDic.TryGetValue(RaceEnemyID.ToString(), out data))
		{
			return null;
		}
		return data;
	}
}
