/*
 * Base class and factory for NPC behaviours: CreateNpcAi maps an NAType to a subclass and binds it
 * to its NPCObject through Init. It returns null for unmapped types, and the virtual hooks are
 * empty defaults.
 */
using UnityEngine;

public class NABase
{
	protected NPCObject npcObject;

	public static NABase CreateNpcAi(NAType pNpcAIType, NPCObject pNpcObj)
	{
		NABase nA = null;
		switch(pNpcAIType)
		{
		case NAType.Elude:
			nA = new NAElude();
			break;
		case NAType.Block:
			nA = new NABlock();
			break;
		case NAType.Pursue:
			nA = new NAPursue();
			break;
		case NAType.Race:
			nA = new NpcRace();
			break;
		}
		if (nA != null) nA.Init(pNpcObj);
		return nA;
	}

	public virtual void Init(NPCObject pNpcObj)
	{
		npcObject = pNpcObj;
	}

	public virtual void NpcUpdate(float pDisTime) { }
	public virtual void Reset() { }
	public virtual void Release() { }
}
