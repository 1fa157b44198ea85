/*
 * Static helpers for level labels and chapter lookup, plus the shared lastestGKPos record that
 * ChapterManager and the map screen read and write.
 */
using System;
using System.Collections.Generic;

public class GKAchRelative {
	public string seq;
}

public class LevelGlobal {

	/// <summary>
	/// 当前石壁特定位置记录的章节和关卡
	/// </summary>
	public static GKPos lastestGKPos;

	/// <summary>
	/// Chapter 2, Seq 5 gives "2-5".
	/// </summary>
	public static string GetGK(int id){
		Level row = CsvTable<Level>.GetRow (id);
		int c = row.Chapter;
		int l = row.Seq;
		return GetLevelSeq (c, l);
	}
	
	/// <summary>
	/// Returns the first chapter whose Contains accepts the ID, or null.
	/// </summary>
	public static MapChapter GetChapter(int levelID){
		MapChapter result = null;
		foreach (KeyValuePair<int, MapChapter> item in ChapterManager.Instance.chapters) {
			if (item.Value.Contains(levelID)) {
				result = item.Value;
				break;
			}
		}
		return result;
	}
	
	public static string GetLevelSeq(int chapter, int num) {
		return String.Format("{0}-{1}", chapter, num);
	}
}
