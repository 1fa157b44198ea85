/*
 * Groups the level table into chapters keyed by chapter number and works out the level the player
 * last reached. Init puts every Level row with a positive Chapter and Seq into one MapChapter per
 * chapter number and initialises each one. It stores them in chapters, then scans them to set
 * lastPlayed. The indexer and Get return null instead of throwing when a chapter or level is
 * absent. Init must run first, since chapters starts empty.
 */
using System.Text;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;

public class ChapterManager : ManagerBase {
	
	public static ChapterManager Instance = new ChapterManager();

	public Dictionary<int, MapChapter> chapters;

	public int lastPlayed { get; private set; }
	/// <summary>
	/// Uses TryGetValue, so an unknown chapter number gives null.
	/// </summary>
	public MapChapter this[int seq] { 
		get {
			MapChapter value;
			chapters.TryGetValue(seq, out value);
			return value;
		}
	}
	
	private ChapterManager() {
		chapters = new Dictionary<int, MapChapter>();
	}

	public override void Init() {
		List<MapChapter> chapterSets = new List<MapChapter>(8);
		Dictionary<int, Level> table = CsvTable<Level>.GetTable();
		foreach (var kv in table) {
			Level lv = kv.Value;
			int chapter = lv.Chapter;
			int gkSeq = lv.Seq;
			if(chapter <= 0 ||gkSeq <= 0)
				continue;
			// The linear Find keeps exactly one MapChapter per chapter number.
			MapChapter m = chapterSets.Find(temp => temp.ID == chapter);
			if (m == null) {
				m = new MapChapter(chapter);
				chapterSets.Add(m);
			}
			m.Add(lv);
		}
		
		foreach (var mapChapter in chapterSets) {
			mapChapter.Init();
			chapters.Add(mapChapter.ID, mapChapter);
		}

		lastPlayed = GetLastPlayGK();
	}

	/// <summary>
	/// Visits chapters 1 to Count by number and their levels by position, writing each level's
	/// (chapter, Seq-1) into lastestGKPos. At the first inactive level it returns the previous
	/// level's ID, or that level's own ID when it opens a chapter. For example, an inactive 1-3
	/// returns the ID of 1-2 and leaves the position at (1,2). A missing chapter number is logged
	/// and skipped. If every level is active, the saved playingLevel is returned.
	/// </summary>
	private int GetLastPlayGK() {
		int defaultValue = Save.GetMapData().playingLevel;
		Dictionary<int, MapChapter> list = ChapterManager.Instance.chapters;
		int count = list.Count;
		MapChapter chapterSet;
		Dictionary<int, Level> table = CsvTable<Level>.GetTable();
		for (int c = 1; c <= count; c++) {
			if (!list.TryGetValue(c, out chapterSet)) {
				UnityEngine.Debug.LogError("can not find endChapter of " + c);
				continue;
			}
			int j = chapterSet.gkCount;
			for (int seq = 0; seq < j; seq++) {
				int id = chapterSet[seq].ID;
				bool hadPassed = GKManager.GetGKObject(id).active;
				int gkSeq = table[id].Seq;
				LevelGlobal.lastestGKPos.Set(c, gkSeq - 1);
				if (!hadPassed) {
					if (seq <= 0)
						return chapterSet[seq].ID;
					else {
						Level lv = chapterSet[seq - 1];
						// A null previous entry lets the scan carry on with the next level.
						if(lv != null)
							return lv.ID;
					}
				}
			}
		}
		return defaultValue;
	}

	[Conditional("UNITY_EDITOR")]
	private void Print() {
		StringBuilder sb = new StringBuilder();
		sb.AppendLine("章节信息: ");
		foreach (var item in chapters) {
			int j = item.Value.gkCount;
			sb.AppendFormat("第{0}章，关卡数: {1}", item.Key, j);
			sb.AppendLine();
		}
		UnityEngine.Debug.Log(sb.ToString());
	}

	/// <summary>
	/// The chapter must lie in 1 to Count; lSeq is 1-based and is turned into the chapter's
	/// zero-based position.
	/// </summary>
	public bool IsThereGK(int cSeq, int lSeq) {
		// 章节, 关卡序号都必须大于0
		bool value = cSeq > 0 && cSeq <= chapters.Count;
		if(!value)
			return value;
		value &= chapters[cSeq][lSeq - 1] != null;
		return value;
	}
	/// <summary>
	/// 获取第cSeq章节的第lSeq个关卡
	/// 关卡Seq也是从1开始，
	/// </summary>
	/// <param name="cSeq"></param>
	/// <param name="lSeq"></param>
	/// <returns></returns>
	public Level Get(int cSeq, int lSeq){
		if(IsThereGK(cSeq, lSeq))
			return chapters[cSeq][lSeq - 1];
		return null;
	}

	public int GetLastestGKInChapter(int cSeq){
		MapChapter chapter = this[cSeq];
		return chapter.GetlastActiveGK();
	}
}
