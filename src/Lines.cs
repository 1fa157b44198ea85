/*
 * Builds the line sprites joining map nodes, spawning each one from a pool and keeping them in
 * creation order, and lights a leading run of them white.
 */
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

public class Lines {

	private SpawnPool pool;
	private Transform prefab;
	private Transform root;

	private List<UISprite> values;

	public Lines(SpawnPool pool, string prefabName, Transform root) {
		prefab = pool.prefabs[prefabName];
		this.root = root;
		values = new List<UISprite>(9);
		this.pool = pool;
	}

	/// <summary>
	/// 为连续点生成线段
	/// </summary>
	/// <param name="points">Points.</param>
	public void Generate(params Transform[] points) {
		for (int i = 0; i < points.Length; i++) {
			// Each neighbouring pair gets one segment, so n points give n-1 sprites.
			if(i < points.Length - 1) {
				Transform obj = pool.Spawn(prefab);
				UIGlobal.AddChild(obj, root);
				UISprite sprite = obj.GetComponent<UISprite>();
				Vector3 a = points[i].localPosition;
				Vector3 b = points[i + 1].localPosition;
				Vector3 mid = Vector3.Lerp(a, b, 0.5f);
				
				float dis = Vector3.Distance(a, b);
				sprite.width = (int)dis;
				
				// The angle is acos of the x span over the length, with its sign flipped when a is
				// above b. For example, a=(0,0) and b=(0,10) give acos(0), which is 90 degrees.
				int multi = a.y > b.y ? -1 : 1;
				float angel = Mathf.Acos((b.x - a.x) * multi / dis) * Mathf.Rad2Deg;
				
				obj.localPosition = mid;
				obj.Rotate(Vector3.forward * angel);
				sprite.color = Color.black;

				values.Add(sprite);
			}
		}
	}
	
	public void Light(int levelSeq) {
		levelSeq--;		// 点亮之前的
		// Lights the first levelSeq-1 segments, clamped to 1 through Count-1; levelSeq 4 lights
		// segments 0 to 2.
		levelSeq = Mathf.Clamp(levelSeq, 1, values.Count - 1);
		for (int i = 0; i < levelSeq; i++) {
			values[i].color = Color.white;
		}
	}
}
