/*
 * Stores the rival records used in arena matches in a dictionary keyed by enemy id as a string;
 * Init starts it empty and GetSaveData returns null for an unknown id.
 */
using System.Collections.Generic;
public class RaceEnemySave : SaveBase
{
    /// <summary>
    /// 游戏中竞技对手信息保存
    /// </summary>
    public Dictionary<string, EnemyGetRequest> m_RaceEnemyDataDic;
    public override void Init()
    {
        base.Init();
        m_RaceEnemyDataDic = new Dictionary<string,EnemyGetRequest>();
    }
    /// <summary>
    /// 获取保存的SaveData
    /// </summary>
    public EnemyGetRequest GetSaveData(int RaceEnemyID)
    {
        EnemyGetRequest RaceEnemyData = null;
        if (!m_RaceEnemyDataDic.TryGetValue(RaceEnemyID.ToString(), out RaceEnemyData))
        {
            return null;
        }
        return RaceEnemyData;
    }
}
