/*
 * Base buff. Init records the id and duration and creates a BuffTimer object. OnBuffStart shows
 * the hint, registers with BuffManager and raises the buff event, and OnBuffEnd undoes this and
 * destroys the timer and the effect model. The effect model loads asynchronously, so m_isEnd lets
 * the load callback throw away a model that arrives after the buff has ended.
 */
using UnityEngine;

public class BuffBase
{
	private int m_iId;
	private float m_cBuffTime;
	private BuffTimer m_cBuffTimer;
	private GameObject m_FxObj;
	
	//buff过期标记
	private bool m_isEnd;
	
	public BuffBase()
	{
	}

	public void Init(int id, float time)
	{
		m_iId = id;
		m_cBuffTime = time;
		CreateBuffTimer();
	}
	
	public int Id
	{
		get{return m_iId;}
	}
	
	public BuffTimer BuffTimer
	{
		get{return m_cBuffTimer;}
	}
	
	public float BuffTime
	{
		get{return m_cBuffTime;}
	}
			
	
	private void CreateBuffTimer()
	{
		GameObject gameobj = new GameObject();
		// Unity throws if the BuffTimer tag is not defined in the project's tag list.
		gameobj.tag = "BuffTimer";
		gameobj.name = "BuffTimer_" + Id;
		m_cBuffTimer =  gameobj.AddComponent<BuffTimer>() ;
	}	
	
	public virtual void OnBuffStart()
	{	
		m_isEnd = false;
		BuffHintPresent.instance.Show(m_iId, BuffTime, 0);
		BuffTimeStart();
		BuffEventStart();
	}
	
	private void BuffTimeStart()
	{
		BuffManager.Instnace.AddBuff(m_iId, this);
		BuffManager.Instnace.UpradeBuffInfo();	
	}
	
	private void BuffEventStart()
	{
		//地图上,特效运动表现等函数处理块
		//只处理buff相关的表现

		EventManager.TriggerEvent(EventKey.BuffStart, false, BuffManager.Instnace.GetBuffInfo());
	}
	
	public virtual void OnBuffEnd()
	{
		m_isEnd = true;
		BuffTimeEnd();
		BuffEventEnd();
	}
	
	private void BuffEventEnd()
	{
		if(BuffTimer)
		{
			MonoBehaviour.Destroy(BuffTimer.gameObject);
		}
		DestroyFx();
		EventManager.TriggerEvent(EventKey.BuffStart, false, BuffManager.Instnace.GetBuffInfo());
	}
	
	private void BuffTimeEnd()
	{
		BuffManager.Instnace.RemoveBuff(m_iId, this);
		BuffManager.Instnace.UpradeBuffInfo();
	}
	
	public virtual void PlayFx()
	{
		int fxId = CsvTable<Buff>.GetRow(this.Id).FxId;
		// An FxId of 0 in the Buff table means the buff has no effect model.
		if(fxId == 0)
		{
			return;
		}
		string assetPath = CsvTable<Effect>.GetRow(fxId).AssetPath;
		AssetManager.LoadAsync(this, assetPath, FinishLoad, AssetGroup.SceneElement);
	}
	
	private void FinishLoad(AssetResOut pAssetResout, params object[] pArgs)
	{
		m_FxObj = pAssetResout.CreateGameObject();
		// Parents the model to the player's mesh and resets local position, scale and rotation so
		// it follows the player.
		m_FxObj.transform.parent = PlayerManager.GetPlayer().MeshModel.transform;
        m_FxObj.transform.localPosition = Vector3.zero;
        m_FxObj.transform.localScale = Vector3.one;
        m_FxObj.transform.localRotation = Quaternion.Euler(Vector3.zero);
		// Covers a load that finishes after OnBuffEnd, when DestroyFx has already run and found
		// nothing to destroy.
		if(m_isEnd )
		{
			MonoBehaviour.Destroy(m_FxObj);
		}
		
	}
	
	public void DestroyFx()
	{
		if(m_FxObj)
		{
			MonoBehaviour.Destroy(m_FxObj);
		}
	}
	
	public void PlayAudio()
	{
		int audioId = CsvTable<Buff>.GetRow(this.Id).Sound;
		AudioManager.Instance.PlayAudio(audioId, -1f);
	}
	
	public virtual void Excute()
	{
		EventAction eventAction = new EventAction(Id);
		eventAction.SetAction();
		eventAction.Excute();
	}
}
