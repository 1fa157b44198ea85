using System.Collections.Generic;
using UnityEngine;
using System.Collections;

/// <summary>
/// Npc上控制Npc行为的脚本
/// </summary>
public class NPCActorEvent : MonoBehaviour {
	public NPCObject npcObject;

	/// <summary>
	/// 自己开始行动
	/// </summary>
	void Start () {
		CheckDistance();
	}
	/// <summary>
	/// 检测是否抵达终点
	/// </summary>
	public void CheckDistance()
	{
		// The coroutine is started by name so that StopCheck can stop it by the same name.
		StartCoroutine("Check");
		
	}

	/// <summary>
	/// 停止检测
	/// </summary>
	public void StopCheck(){
		//停止协程
		StopCoroutine("Check");
	}

	/// <summary>
	/// 检测
	/// </summary>
	/// <returns>The check.</returns>
	IEnumerator Check()
	{
		// 如果关卡编辑器没有的话默认的关卡负责结束比赛
		if (GKManager.CurGKObject() != null)
		{
			// 当前位置大于关卡结束的位置时退出
			while (GKManager.CurGKObject() != null && npcObject.GetPosition() < GKManager.CurGKObject().sceneEnd)
			{
				// 1秒判断一次
				yield return new WaitForSeconds(1);
			}
		}
		// 判断比赛结束
		GKManager.GKStop(false);
	}
}
