/*
 * Lazily created singleton with no state; its Initialize does nothing.
 */
using UnityEngine;

public class PropRecycleMgr 
{
	/// <summary>
	/// 道具回收管理器持有的根对象 单例
	/// </summary>
	private static PropRecycleMgr m_sInstance;
	public static PropRecycleMgr Instance
	{
		get
		{
			if (m_sInstance==null)
			{
                m_sInstance = new PropRecycleMgr();
			}
			return m_sInstance;
		}
	}
    public void Initialize()
    {

    }

}
