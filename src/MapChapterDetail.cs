/*
 * Draws one chapter's level map. Load chooses between a full rebuild and redrawing lines. Reflesh
 * despawns all pooled nodes and restarts a coroutine that reads the chapter's JSON layout and
 * spawns one node per level at its stored position. The coroutine then joins the nodes with lines
 * up to the last reached level, totals stars and scrolls to a requested level. Cached, run from
 * Reflesh, creates the node list, level table and line builder, so the indexer and GenerateLines
 * need one Reflesh first. unlockID marks one level whose node is built open and later swapped by
 * PlayUnlockEffect.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;

public class MapChapterDetail : MonoBehaviour {

	#region Events

	/// <summary>
	/// Attached to each node's clicked callback when that callback is empty.
	/// </summary>
	public event Action<MapLevelBase> selectLevel;
	public event Action loaded;

	#endregion

	#region Methods

	/// <summary>
	/// 当前章节Chapter产生的所有关卡
	/// </summary>
	/// <param name="id">Identifier.</param>
	public MapLevelBase this[int id]
	{
		// Linear search by level ID over the current chapter's nodes; null when absent.
		get {
			for (int i = 0; i < entrys.Count; i++) {
				if(id == entrys[i].id)
					return entrys[i];
			}
			return null;
		}
	}


	#endregion

	#region Editor Bind Fields

	public LevelCreator creator;

	public MapScroll scroll;

	public UIPanel panel;

	public UILabel lbStars;

	/// <summary>
	/// Rebuilt on each load; every counted level adds 3.
	/// </summary>
	private int totalStars;

	private int haveStars;

	private UICoroutine loadCoroutine;

	#endregion

	/// <summary>
	/// Chapter number currently shown; it starts at 0, so the first Load of a positive chapter
	/// rebuilds.
	/// </summary>
	private int value;

	/// <summary>
	/// 1-based position of the next node to create, reset to 1 by Reflesh; being static, it is
	/// shared by all instances.
	/// </summary>
	private static int seq;

	/// <summary>
	/// 动态生成的该章节下的的所有关卡
	/// </summary>
	private List<MapLevelBase> entrys;

	private Dictionary<int, Level> levelTable;

	private Lines lines;
	/// <summary>
	/// 强制刷新连线界面？
	/// </summary>
	[HideInInspector]
	public bool isForceReflesh;

	[HideInInspector]
	public int unlockID;
	
	private bool isThereUnlocked;
	
	/// <summary>
	/// 缓存的首个子节点对象
	/// </summary>
	private GameObject tempRoot;


	//一键解锁按钮
	private UIButton btnUnlockAll;
	/// <summary>
	/// Guards Cached so the pool and lists are set up once.
	/// </summary>
	private bool isCached;

	#region Unity Life Cycle

	void Awake() {
		// Falls back to the first child's panel, then hides the Unlock button after wiring it to
		// UnlockAll.
		if(panel == null)
			panel = transform.GetChild(0).GetComponent<UIPanel>();
		btnUnlockAll = panel.cachedTransform.FindChild("Unlock").GetComponent<UIButton>();
		EventDelegate.Add(btnUnlockAll.onClick, UnlockAll);
		btnUnlockAll.gameObject.SetActive(false);
	}

	/// <summary>
	/// Returns true when a rebuild started; otherwise lines are generated again for the existing
	/// nodes.
	/// </summary>
	public bool Load(int chapter) {
		// 章节发生变化或者是启用刷新才发生刷新
		bool flag = value != chapter || isForceReflesh;
		if (flag) {
			isForceReflesh = false;
			value = chapter;
			Reflesh();
		} else {
			GenerateLines();
		}
		return flag;
	}

	public void Reflesh() {
		// Cached must come first so entrys and the pool exist. The old load is stopped so it
		// cannot keep adding nodes to entrys.
		Cached();
		entrys.Clear();
		seq = 1;
		creator.pool.DespawnAll ();
		if(loadCoroutine != null)
			loadCoroutine.Stop();
		// The UICoroutine constructor starts the coroutine itself.
		loadCoroutine = new UICoroutine(this, LoadMap(value));
	}

	private void Cached() {
		if(!isCached) {
			isCached = true;
			creator.pool = PoolManager.Pools["Map"];
			tempRoot = creator.root.gameObject;
			
			entrys = new List<MapLevelBase>(10);
			//关卡配置表
			levelTable = CsvTable<Level>.GetTable();
			//初始化连线策略
			lines = new Lines(creator.pool, "Line", creator.root);
		}
	}

	void Start() {
	}

	void Update() {
		//按F3解锁当前章节的所有关卡
		if(Input.GetKeyDown(KeyCode.F3)) {
			UnlockAll();

			WeaponManager.Instance.UnlockAllWeapon();
		}
		//按F4解锁当前关卡的下一个关卡
		if(Input.GetKeyDown(KeyCode.F4)) {
			int cSeq = LevelGlobal.lastestGKPos.chapterSeq;
			// Acts only when the shown chapter matches the recorded one; Get returns null past the
			// chapter's last level, which ends the step.
			if(cSeq == value) {
				int lvSeq = LevelGlobal.lastestGKPos.gkSeq;
				lvSeq++;		// 查看的下一关seq为当前关卡的序号 + 1
				Level next = ChapterManager.Instance.Get(cSeq, lvSeq);
				if(next != null) {
					unlockID = next.ID;
					GKManager.SetGKActive(unlockID);
					LevelGlobal.lastestGKPos.Set(cSeq, lvSeq);
					PlayUnlockEffect();
				}
			}
		}
	}

	#endregion

	/// <summary>
	/// Marks every level in the table active. If the map is showing, it moves lastestGKPos to the
	/// last level of chapter Count so lines cover everything, then rebuilds.
	/// </summary>
	private void UnlockAll() {
		Dictionary<int, Level> dic = CsvTable<Level>.GetTable();
		foreach (var item in dic) {
			GKManager.SetGKActive(item.Key);
		}
		#region Test
		UIMap map = UIManager.GetUI<UIMap>(true);
		if(map.InShowing()) {
			ChapterManager mgr = ChapterManager.Instance;
			int count = mgr.chapters.Count;
			int lastChapter = count;
			int lastLvSeq = mgr[lastChapter].gkCount;
			LevelGlobal.lastestGKPos.Set(lastChapter, lastLvSeq);
			//允许跳转的跳转
			map.UpdateArrows();
			map.chapterDetail.Reflesh();
		}
		#endregion

		EntryLockManager.instance.UnlockAll();
	}
	
	#region 生成章节地图

	/// <summary>
	/// 根据章节绘制地图
	/// </summary>
	/// <param name="chapter">Chapter.</param>
	private IEnumerator LoadMap(int chapter) {
		//地图布局Json.
		string jsonPath = string.Format ("Map/Json/{0}", chapter);
		ResourceRequest request = Resources.LoadAsync<TextAsset>(jsonPath);

		// Waits until the asynchronous load finishes before reading the asset.
		yield return request;
		
		TextAsset layoutAsset = request.asset as TextAsset;
		request = null;
		//解析地图资源文件
		ChapterBind data = JsonManager.StringToObject<ChapterBind>(layoutAsset.text);
		// 地图的结点布局
		List<LevelBind> layout = data.levels;
		MapChapter mapChapter = ChapterManager.Instance.chapters[chapter];

		int id = 0;
		// 关卡数量应当与布局数量保持一致
		int count = mapChapter.gkCount;
		// Uses the smaller of the two counts: 12 levels with 10 layout entries give 10 nodes.
		count = count > layout.Count ? layout.Count : count; 
		
		haveStars = 0;
		totalStars = 0;
		for (int i = 0; i < count; i++) {
			LevelBind bind = data.levels[i];
			id = mapChapter[i].ID;

			// The level being unlocked gets the LockOpen node type whatever its active state.
			bool isUnlockGK = id == unlockID;
			int nodeType = -1;
			if(isUnlockGK) {
				nodeType = (int)MapNode.LockOpen;
			}
			//创建关卡节点
			MapLevelBase level = Create(id, nodeType);
			// The name is the node's 1-based position, which PlayUnlockEffect copies onto the
			// replacement node.
			level.name = (seq).ToString();
			level.transform.localPosition = bind.pxPos;
			
			entrys.Add(level);
			seq ++;	//当前生成的关卡节点
			id ++;	//关卡ID
		}
		
		//为关卡生成线段
		GenerateLines();
		// For example, "7/12".
		lbStars.text = string.Format("{0}/{1}", haveStars, totalStars);
		scroll.OnChangeChapter();
		
		//为了在开始的时候就显示某个位置的关卡？
		if (UIMap.focusGKID > 0) {
			//将滚动到特定的关卡
			ScrollFocusOn(UIMap.focusGKID);

			// Reset to -1 so the focus applies only once.
			UIMap.focusGKID = -1;
		}
		if (loaded != null)
			loaded();
	}
	
	/// <summary>
	/// 将所有关卡节点用直线连接起来
	/// </summary>
	private void GenerateLines() {
		//当前章节实际生成的关卡数量
		int gkCount = entrys.Count;
		// Nodes i and i-1 are joined for each i from 1 to lineCount-1.
		int lineCount = GetLineCount(value, seq, gkCount);
		Debug.Log ("GenerateLines lineCount=" + lineCount +",entrys.Count="+ entrys.Count);
		//按照生成的顺序进行关卡节点的连线
		for (int i = 0; i < entrys.Count; i++) {
			if(i > 0 && i < lineCount) {
				lines.Generate(entrys[i].transform, entrys[i - 1].transform);
			}
		}
	}

	/// <summary>
	/// Returns every node when the recorded chapter is later, gkSeq+1 when it is this chapter, and
	/// 0 otherwise. For example, position (2,3) while viewing chapter 2 gives 4, so three lines
	/// join the first four nodes.
	/// </summary>
	public int GetLineCount(int chapter, int level, int gkCount) {
		GKPos pos = LevelGlobal.lastestGKPos;
		int lineCount;
		if(pos.chapterSeq > chapter) {
			lineCount = gkCount;
		}
		else if(pos.chapterSeq == chapter) {
			lineCount = pos.gkSeq + 1;
		}
		else
			lineCount = 0;
		return lineCount;
	}

	public void Repaint() {
		// Toggling the cached root off and on reruns OnDisable and OnEnable on it and its
		// children.
		tempRoot.gameObject.SetActive(false);
		tempRoot.gameObject.SetActive(true);
	}

	private MapLevelBase Create(int id, int pointNode = -1, int pointSeq = -1) {
		GKObject gk = GKManager.GetGKObject(id);
		MapNode node;
		// A positive pointNode forces the type; otherwise the active state decides. pointSeq
		// defaults to the static seq.
		if(pointNode > 0)
			node = (MapNode)pointNode;
		else
			node = GetNodeType(id, gk);
		Transform trans = creator.Create(node);

		MapLevelBase levelBase = trans.GetComponent<MapLevelBase>();
		levelBase.Selected(false);

		CommonLevel cur = levelBase as CommonLevel; 
		if(cur && cur.gameObject.GetComponent<BoxCollider>()){
			// Pooled nodes are reused, so the collider is set explicitly every time; only level
			// 4011 has it disabled.
			if (id == 4011){
				cur.gameObject.GetComponent<BoxCollider>().enabled = false;
			}else{
				cur.gameObject.GetComponent<BoxCollider>().enabled = true;
			}
		}
		
		#region 显示关卡在地图上的数字
		// 每章的真实关卡，因为第一章有教学关
		if (pointSeq <= 0)
			pointSeq = seq;
		if (cur != null) {
			// In chapter 1, positions 1 and 2 show 0 and later ones show two less, so position 5
			// shows 3.
			if(UIManager.GetUI<UIMap>(true).CurChapter == 1){
				if(pointSeq <= 2){
					cur.seq = 0;
				}else{
					cur.seq = pointSeq - 2;
				}
			}else{
				cur.seq = pointSeq;
			}
		}
		
		#endregion
		
		levelBase.Load(id);
		// Added only when empty, so a reused node does not get the handler twice.
		if(levelBase.clicked == null)
			levelBase.clicked += selectLevel;
		//处理关卡评价数据显示
		RefleshCup(gk, levelBase);

		// Story and CG levels are left out of star totals, and a non-positive MaxRLevel adds
		// nothing.
		if(gk.gkType != GKType.story && gk.gkType != GKType.CgShow) {
			int temp = (int)gk.MaxRLevel;
			if(temp > 0)
				haveStars += temp;
			totalStars += 3;
		}
		return levelBase;
	}

	/// <summary>
	/// 刷新关卡评价状态
	/// </summary>
	/// <param name="gk">Gk.</param>
	private void RefleshCup(GKObject gk, MapLevelBase mapLevel) {
		// status is null for nodes without a cup display.
		if (mapLevel.status != null) {
			int count = (int)gk.MaxRLevel;
			mapLevel.status.starLevel = count;
		}
	}
	
	#endregion

	/// <summary>
	/// Gets the type of the node.
	/// 获得章节地图节点的类型
	/// 1, 必须要注意到：有可能章节支持优先解锁的关卡，例如当前最后开启的关卡为1-1,
	/// 章节2支持优先解锁，因此尽管序号可能为2-x, 但是最后开启的只能是2-1
	/// 2，NodeType取N(1 - 4)的选项
	/// </summary>
	/// <returns>The node type.</returns>
	private MapNode GetNodeType(int lvID, GKObject gk) {
		bool hadPassed = gk.active;
		MapNode type;
		// An inactive level is always Lock; an active one takes the NodeType column cast to
		// MapNode.
		if (!hadPassed) {
			type = MapNode.Lock;
		} else
			type = (MapNode)levelTable[lvID].NodeType;
		return type;
	}
	
	/// <summary>
	/// 将指定关卡ID所在位置设置为选择状态
	/// </summary>
	/// <param name="id">Identifier.</param>
	private void ScrollFocusOn(int id) {
		// Only nodes of the shown chapter are found.
		MapLevelBase mapLevel = this[id];
		// 字典中并没有该关卡ID，则退出
		bool noKey = mapLevel == null;
		if (noKey)
			return;
		scroll.JumpToLv(mapLevel.transform);
	}

	public void PlayUnlockEffect() {
		// Finds the node for unlockID, keeping its index, name, position and first child. It pools
		// the old node, creates the opening node in the same slot and label, moves that child
		// across and attaches the unlock effect.
		if(unlockID > 0) {
			int count = 0;
			MapLevelBase node = null;
			for (int i = 0; i < entrys.Count; i++) {
				if(unlockID == entrys[i].id) {
					count = i;
					node = entrys[i];
				}
			}
			if(node != null) {
				Transform nTrans = node.transform;
				string nodeSeq = node.name;
				// Index 0 becomes label 1; this local shadows the static seq.
				int seq = count + 1;			// 第一个关卡的序号从1开始

				//保存锁节点的位置，用来替代生成节点的初始位置
				Vector3 localPos = nTrans.localPosition;
				
				//判断是否有过场效果
				Transform mohu = nTrans.GetChild(0);
				
				creator.pool.Despawn(nTrans);
				
				MapLevelBase level = Create(unlockID, -1, seq);
				level.name = nodeSeq;
				//将生成的开启关卡节点保存
				level.transform.localPosition = localPos;
				nTrans = level.transform;

				if(mohu != null)
					mohu.parent = nTrans;
				
				GameObject obj = Resources.Load("UIEffect/UIMapUnlock") as GameObject;

				NGUITools.AddChild(nTrans.gameObject, obj);
				
				// Replacing the slot lets the indexer and later calls see the new node; unlockID
				// is then cleared so the effect plays once.
				entrys[count] = level;
			}
			//一次性调用
			unlockID = 0;
		}
	}

}
