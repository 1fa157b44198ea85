/*
 * Spawns ordinary traffic NPCs ahead of the player and places scripted actor NPCs. Each enabled
 * UpdateNpcBirth culls NPCs that are out of view and places NPCs created on an earlier call ahead
 * of the farthest NPC or the player. It creates a new batch only once none are waiting. Actor NPCs
 * start paused while their models load asynchronously, and CheckLoadNpc polls the load flag.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Spawn entry holding a template id, a draw weight and a birth cap.
/// </summary>
public class NpcBD
{
	public int NpcEmplateId;
	
	public int BirthProb;
	
	public int MaxCount;
	
	private int m_CurCount;
	
	public NpcBD(int pEmplateId, int pBirthProb, int pMaxCount)
	{
		this.NpcEmplateId = pEmplateId;
		this.BirthProb = pBirthProb;
		this.MaxCount = pMaxCount;
	}
	
	public void AddBirth()
	{
		this.m_CurCount ++;
	}
	
	public bool FinishBirth()
	{
		// A cap of -1 or lower means unlimited, and a cap of 2 is finished after the second birth.
		if(this.MaxCount <= -1)
			return false;
		return this.m_CurCount >= this.MaxCount;
	}
}

public class NPCBirthMgr: ManagerBase
{
	public static readonly NPCBirthMgr Instance = new NPCBirthMgr();
	
	#region 外部使用
	public override void Init()
	{
		base.Init();
		this.m_NpcBDList = new List<NpcBD>();
		this.m_WaitMoveList = new List<NPCObject>();
		this.m_RemoveList = new List<NPCObject>();
	}
	
	public static void SetNpcBirthData(NpcBirth pNpcBirth, bool pClearLastNpc = true)
	{
		Instance.m_BirthIndex = -1;
		// A first track index past the last lane falls back to -1, which means lanes are picked at
		// random.
		if(pNpcBirth.firstTrack >= SceneDispose.LanePointList.Count)
		{
			Instance.m_FirstTrack = -1;
		}
		else
		{
			Instance.m_FirstTrack = pNpcBirth.firstTrack;
		}
		Instance.m_MinDis = pNpcBirth.minDis;
		Instance.m_MaxDis = pNpcBirth.maxDis;
		Instance.m_NpcMaxCount = pNpcBirth.maxCount;
		// The config's list object itself is kept, so entries that GetBirthNEId removes on
		// reaching their cap also leave pNpcBirth.npcBDList.
		Instance.m_NpcBDList = pNpcBirth.npcBDList;
		Instance.m_FirstDistance = pNpcBirth.firstDistance;
		
		if(pClearLastNpc)
		{
			Instance.m_WaitMoveList.Clear();
			Instance.m_RemoveList.Clear();
		}
	}
	
	public static void UpdateNpcBirth()
	{
		if(!Instance.m_InNpcBirth)
			return;
		if(SectionMgr.inSpecial)
			return;
		if(GKManager.CurGKObject() == null)
			return;
		
		// Culling runs first so the normal NPC count used below is current. Because placing runs
		// before adding, NPCs created in this call are positioned on a later call.
		NPCManager.DeleteOutViewNpc();
		
		UpdateSetNpcSection();		
		UpdataeAddNpc();
	}
	
	public static void SetInNpcBirth(bool pInNpcBirth)
	{
		Instance.m_InNpcBirth = pInNpcBirth;
	}
	
	public static void SetActorNpc(bool pHasActor, float pLane, float pStartLen)
	{
		if(!pHasActor)
		{
			Instance.m_FinishLoadActorNpc = true;
			return;
		}
		List<string> modPathList = new List<string>();
		ActorViewType actorView = GKManager.CurGKObject().actorView;
		string modPath = AddActorNpc(1001, pLane, pStartLen, actorView);
		if(!string.IsNullOrEmpty(modPath))
			modPathList.Add(modPath);
		// The flag that AddActorNpc sets to false turns true again only when FinishLoadActor sees
		// the batch reach full progress.
		AssetManager.LoadBatchAsync(modPathList, LoadBatchType.CachePrefab, FinishLoadActor);
	}
	
	public static void SetActorNpc(List<ActorNpc> pNpcList)
	{
		List<string> modPathList = new List<string>();
		ActorNpc actorNpc = null;
		ActorViewType actorView = GKManager.CurGKObject().actorView;
		for(int i = 0; i < pNpcList.Count; ++ i)
		{
			actorNpc = pNpcList[i];
			// Lanes in ActorNpc are 1-based, so lane 1 reads LanePointList[0].
			float lane = SceneDispose.LanePointList[actorNpc.lane - 1];
			string npcPath = AddActorNpc(actorNpc.npcId, lane, actorNpc.startLen, actorView);
			if(!string.IsNullOrEmpty(npcPath))
				modPathList.Add(npcPath); 
		}
		AssetManager.LoadBatchAsync(modPathList, LoadBatchType.CachePrefab, FinishLoadActor);
	}
	
	private static string AddActorNpc(int pNpcId, float pLane, float pStartLen, ActorViewType pActorView)
	{
		string npcPath = string.Empty;
		if(pNpcId <= 0)
			return npcPath;
		NPCObject npcObject = NPCManager.CreateNPC(pNpcId, true);
		if(npcObject == null)
			return npcPath;
		npcObject.IsActor = true;
		npcObject.SetToLen(PlayerConst.StartLen + pStartLen, pLane);
		if(pActorView == ActorViewType.Head)
		{
			npcObject.ShowHead();
		}
		npcObject.Puase(true);
		NPCManager.AddToActorNpc(npcObject);
		npcPath = CsvTable<Model>.GetRow(npcObject.NpcRow.ModelID).AssetPath;
		Instance.m_FinishLoadActorNpc = false;
		return npcPath;
	}
	
	private static void FinishLoadActor(float pGrogress, object[] pArgs)
	{
		if(pGrogress < 1.0f)
			return;
		Instance.m_FinishLoadActorNpc = true;
	}
	
	public static void CheckLoadNpc(object[] pArgs = null)
	{
		// Re-queues itself on TimeManager until the actor models have loaded, then calls
		// SceneManager.FinishLoadCG.
		if(Instance.m_FinishLoadActorNpc)
			SceneManager.FinishLoadCG();
		else
			TimeManager.AddTimeBack(CheckLoadNpc, 0f, 0.2f, 1);
	}
	#endregion
	
	#region 内部使用
	/// <summary>
	/// 情况论：刚开始创建NPC 视野没有NPC跑道上没有NPC，所有车在一个相同方向;
	/// 多种可能: 和自己交换车道; 和有NPC 相同车道
	/// </summary>
	private static void UpdataeAddNpc()
	{
		if(Instance.m_WaitMoveList.Count > 0)
			return;
		// For example, a cap of 6 with 4 normal NPCs on the road makes up to 2 spawn attempts.
		int needCount = Instance.m_NpcMaxCount - NPCManager.GetNormalNpcCount();
		if(needCount <= 0)
			return;
		for(int i = 0; i < needCount; ++ i)
		{
			int npcId = NPCDispose.GetBirthNEId(Instance.m_NpcBDList);
			if(npcId <= -1)
				return;
			Npc npc = CsvTable<Npc>.GetRow(npcId);
			if(npc == null)
				continue;
			bool isPolice = ToolMath.IntInValues(npc.AIType, (int)NPCAIType.Police);
			// Police templates are skipped while NPCManager.HasPolice reports one.
			if(isPolice && NPCManager.HasPolice())
				continue;
			NPCObject npcObj = NPCManager.CreateNPC(npcId, false);
			if(npcObj == null)
				continue;
			npcObj.IsPolice = isPolice;
			// Integer Random.Range excludes its upper bound, so the distance ahead falls in
			// [m_MinDis, m_MaxDis).
			npcObj.lockFarLen = Random.Range(Instance.m_MinDis, Instance.m_MaxDis);
			Instance.m_WaitMoveList.Add(npcObj);
		}
	}
	
	private static void UpdateSetNpcSection()
	{
		if(Instance.m_WaitMoveList.Count <= 0)
			return;
		NPCObject farNpc = null;
		MoveSection moveSection = null;
		foreach(NPCObject pNpc in Instance.m_WaitMoveList)
		{
			// NPCs without a model, and actors, stay in the waiting list and are retried on later
			// updates.
			if(pNpc.NpcModel == null || pNpc.IsActor)
				continue;
			moveSection = null;
			if(NPCManager.GetNormalNpcCount() > 0)
			{
				// With other NPCs on the road, the new NPC goes lockFarLen beyond the farthest
				// one. CreateFarMSectionOf takes lockFarLen by ref and may change it.
				farNpc = NPCManager.FarNpcObject();
				if(farNpc != null)
					moveSection = SectionDispose.CreateFarMSectionOf(farNpc.moveSection, 
						farNpc.GetPosition(), ref pNpc.lockFarLen);
			}
			if(moveSection == null)
			{
				PlayerObject playerObject = PlayerManager.GetPlayer();
				// When measured from the player, short distances are pushed out, so 40 becomes
				// 110.
				if(pNpc.lockFarLen <= 50f)
					pNpc.lockFarLen += 70f;
				moveSection = SectionDispose.CreateFarMSectionOf(playerObject.moveSection, 
					playerObject.LenOfCurRoad(), ref pNpc.lockFarLen);
			}
			if(moveSection == null)
				continue;
			pNpc.NpcModel.transform.position = moveSection.LinkTm.parent.position;
			pNpc.SetMoveSection(moveSection);
			pNpc.SetIsReverse(false);
			pNpc.SetToLen(pNpc.lockFarLen, GetPosX(pNpc.IsPolice));
			pNpc.SetEnable(true);
			Instance.m_RemoveList.Add(pNpc);
		}
		// Placed NPCs are removed after the loop, because removing from m_WaitMoveList inside its
		// own foreach would throw.
		foreach(NPCObject pName in Instance.m_RemoveList)
		{
			Instance.m_WaitMoveList.Remove(pName);
		}
		Instance.m_RemoveList.Clear();
	}
	
	private static float GetPosX(bool pIsPolice)
	{
		float posX = 0f;
		if(pIsPolice)
		{
			// Police spawn 5 units across from the player's lateral position: 3 gives -2, and 0
			// gives 5.
			posX = PlayerManager.GetPlayer().GetHorLen();
			if(posX > 0f)
				posX -= 5f;
			else
				posX += 5f;
		}
		else if(Instance.m_FirstTrack <= -1)
			posX = NPCDispose.GetNextIndex(ref Instance.m_BirthIndex, SceneDispose.LanePointList);
		else
		{
			posX = SceneDispose.LanePointList[Instance.m_FirstTrack];
			// The configured first track applies to one NPC only; after that, lanes are random.
			Instance.m_FirstTrack = -1;
		}
		// In a story, a lane equal to the level's birthLen is moved 3 units toward the other side,
		// so 4 becomes 1.
		if(StoryManager.InStory && posX == GKManager.CurGKObject().birthLen)
		{
			if(posX > 0f)
				posX	-= 3f;
			else
				posX += 3f;
		}
		return posX;
	}
	
	public static void ClearBirthNpc()
	{
		Instance.m_WaitMoveList.Clear();
	}
	
	public static void RemoveWaitNpc(NPCObject pNpcObj)
	{
		if(Instance.m_WaitMoveList.Contains(pNpcObj))
			Instance.m_WaitMoveList.Remove(pNpcObj);
	}
	#endregion
	
	#region 字段
	private int m_NpcMaxCount;
	
	private int m_MinDis;
	
	private int m_MaxDis;
	
	private List<NpcBD> m_NpcBDList = null;
	
	private int m_BirthIndex = -1;

	private bool m_InNpcBirth;
	
	private float m_FirstDistance;
	
	private int m_FirstTrack = -1;
	
	private bool m_FinishLoadActorNpc;
	
	private List<NPCObject> m_WaitMoveList = null;
	
	private List<NPCObject> m_RemoveList = null;
	#endregion
}
