/*
 * Queues Resources.LoadAsync requests and delivers them in order. Each LoadData starts its load
 * when it is constructed. A single DoLoad coroutine checks the head of the queue every 0.2
 * seconds, and once the head is done it instantiates the result and passes it to the handler.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public delegate void ResourceLoadHandle( GameObject pLoadObject, params object[] pArgs);

public class LoadData
{
	public object[] m_Args;
	public string m_Path;
	public ResourceLoadHandle m_Handle;
	public ResourceRequest m_ResourceRequest;
	
	public LoadData(string pPath, ResourceLoadHandle pHandle, params object[] pArgs)
	{
		m_Path = pPath;
		m_Args = pArgs;
		m_Handle = pHandle;
		m_ResourceRequest = Resources.LoadAsync(m_Path);
	}
	
	public bool FinishLoad()
	{
		return m_ResourceRequest!=null && m_ResourceRequest.isDone;
	}
	
	GameObject  CreateGameObject()
	{
		//Resources目录下的资源加载,测试过逻辑层可执行路径为resource/helllo/hello,也可以是hello/hello或者hello
		
		if(m_ResourceRequest.asset == null)
		{
			Debug.LogError("can not find Road of "+m_Path+"");
			return null;
		}
		// Gives null when the loaded asset is not a GameObject, and the handler still receives
		// that null.
		return Object.Instantiate(m_ResourceRequest.asset) as GameObject;
	}
	
	public void NoticeFinishLoad()
	{
		GameObject go = CreateGameObject();
		if(m_Handle != null)
		{
			m_Handle(go, m_Args);
		}
		m_Args = null;
		m_Handle = null;
		m_ResourceRequest = null;
	}
}

//只要继承接口MonoBehaviour,那么其对象就必须作为GameObject的释放或者附加在一个GameObject上,
public class ResourceLoad : MonoBehaviour 
{	
	private bool m_InLoad = false;
	
	private List<LoadData> m_LoadDataList;
	void Start () {
		
		// ResourceAsync needs Start to have run first, because the queue is created here.
		m_LoadDataList = new List<LoadData>();
	}
	public void  ResourceAsync (string pPath, ResourceLoadHandle pHandle, params object[] pArgs )
	{
		LoadData loadData = new LoadData(pPath, pHandle, pArgs);
		m_LoadDataList.Add(loadData);
		if(!m_InLoad)
		{
			// m_InLoad stops a second coroutine from starting while one is draining the queue.
			StartCoroutine("DoLoad");
		}
	}
	
	IEnumerator DoLoad()
	{
		m_InLoad = true;
		LoadData loadData = null;
		while(m_LoadDataList.Count > 0)
		{
			loadData = m_LoadDataList[0];
			if(loadData.FinishLoad())
			{
				m_LoadDataList.RemoveAt(0);
				loadData.NoticeFinishLoad();
			}
			// Only the head is checked, so at most one request completes per wait; three finished
			// requests arrive at about 0, 0.2 and 0.4 seconds.
			yield return new WaitForSeconds(0.2f);
		}
		m_InLoad = false;
	}
}
