/*
 * Holds a chapter's JSON layout: the background texture name and, per level, its sequence and
 * position. The position is stored as a float array because pxPos is excluded from JSON.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;

[Serializable]
public class LevelBind {

	[JsonIgnore]
	public Vector3 pxPos{
		set {
			// Allocates the array on first write, so a default-constructed bind can be positioned.
			if(localPos == null)
				localPos = new float[3];
			localPos[0] = value.x;
			localPos[1] = value.y;
			localPos[2] = value.z;
		}
		get {
			// Reading needs localPos to hold three values, as set by the seq constructor or by
			// JSON.
			return new Vector3(localPos[0], localPos[1], localPos[2]);
		}
	}

	/// <summary>
	/// 关卡的序号seq, 1to n
	/// </summary>
	public int seq;

	[JsonIgnore]
	public string spriteName;

	[JsonIgnore]
	public string altasName;

	public float[] localPos;

	public LevelBind() {

	}

	public LevelBind(int seq) {
		this.seq = seq;
		pxPos = Vector3.zero;
	}
}

[Serializable]
public class ChapterBind {

	public List<LevelBind> levels;
	
	public string textureName;
	
	public ChapterBind() {
		levels = new List<LevelBind>(10);
		textureName = string.Empty;
	}
}
