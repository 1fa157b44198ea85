/*
 * Spawns a map node from the pool, using the MapNode value's name as the prefab key, then parents
 * it under root.
 */
using System;
using UnityEngine;
using PathologicalGames;

[Serializable]
public class LevelCreator{

	//地图容器
	public Transform root;

	//地图的关卡对象池
	public SpawnPool pool;

	/// <summary>
	/// 根据关卡节点的类型生成节点，
	/// 工厂方法模式
	/// </summary>
	public Transform Create(MapNode type){
		string t = type.ToString();
		Transform trans = pool.Spawn(pool.prefabs[t]);
		UIGlobal.AddChild(trans, root);

		return trans;
	}
}
