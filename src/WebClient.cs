/*
 * Queues HTTP requests and runs them one at a time through a WebClient_, handing results back to
 * the main thread. BeginRequest adds to currentRequest under lock obj. Update, under the same
 * lock, runs queued failure and success callbacks, starts the head request when none is in flight,
 * and after limitTime fails every pending request. Completion events take obj, remove the head
 * request and queue a MainThreadResponese, so callbacks run in a later Update. A 401 status
 * triggers Login, and other HTTP errors fail every pending request.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Net.NetworkInformation;
using System;
using System.Net;
using System.Threading;
using System.Timers;
public class U3dWebClient : MonoBehaviour {

	public  const byte get=0;
	public  const byte post=1;
	/// <summary>
	/// Seconds an in-flight request may take before Update fails the whole queue.
	/// </summary>
	public float limitTime=4;
	private DateTime startTime;
	private WebClient_ webClient;
	List<HttpRequest> currentRequest=new List<HttpRequest>();
	List<MainThreadResponese>  successMianQueue=new List<MainThreadResponese>();
	List<MainThreadResponese> failMianQueue=new List<MainThreadResponese>();
	object obj=new object();
	object objSecond=new object();
	/// <summary>
	/// Update starts a new request only while this is false; callbacks, the timeout and
	/// Trigger_successQueue set it back to false.
	/// </summary>
	bool isRequesting;
	Thread th;
	/// <summary>
	/// 子线程是否终止
	/// </summary>
	bool isClear;

	/// <summary>
	/// 请求次数
	/// </summary>
	static int count;
	/// <summary>
	/// 取消连接时间
	/// </summary>
	float time_=1;
	static int name=3000;

	/// <summary>
	/// 获取请求 主线程
	/// </summary>
	/// <returns>The current request.</returns>
	List<HttpRequest> GetCurrentRequest()
	{
		// The lock here covers only fetching the reference; callers hold obj around their use of the list.
		lock(obj)
		{
			return currentRequest;
		}
	}

	List<MainThreadResponese>GetSuccessmainQueue()
	{
		lock(objSecond)
		{
			return successMianQueue;
		}

	}

	/// <summary>
	/// 请求回调的时候，再启用
	/// </summary>
	void Start()
	{
	}

	/// <summary>
	/// 实例化connect
	/// </summary>
	void StartWebClient()
	{
		webClient=new WebClient_();
		// Both handlers take obj, so callback work and Update's pass over the queues run one at a
		// time.
		webClient.UploadStringCompleted += new UploadStringCompletedEventHandler((s,ev)=>{ lock(obj){ PostCallBack(s,ev); } });
		webClient.DownloadStringCompleted += new DownloadStringCompletedEventHandler((s,ev)=>{ lock(obj){ GetCallBack(s,ev); } });

	}

	public void Close_WebClient()
	{
	}

	void Update()
	{
		lock(obj)
		{
			Trigger_failQueue();
			Trigger_successQueue();
			if(GetCurrentRequest().Count>0&&!isRequesting)
			{
				isRequesting = true;
				startTime=DateTime.Now;
				// Each request gets a new client; callbacks compare sender with the current
				// webClient, so events from a replaced or cleared client are ignored.
				StartWebClient();
				if(GetCurrentRequest()[0].type==get)
				{
					HttpGet(GetCurrentRequest()[0]);
				}else
				{
					HttpPost(GetCurrentRequest()[0]);
				}
			}
			if(isRequesting)
			{
				// TimeSpan.Seconds is the whole-second part of the elapsed time; with limitTime 4,
				// the timeout fires once 4 full seconds have passed.
				if((DateTime.Now-startTime).Seconds>=limitTime)
				{
					Debug.Log("超时————————————————");
					Clear_all_callback();
					isRequesting=false;
					startTime=DateTime.Now;
				}
			}
		}
	}

	/// <summary>
	/// 主动清空 不触发回调
	/// </summary>
	void Clear_all_callback()
	{
		if( GetCurrentRequest().Count>0)
		{
			for( int i=0;i< GetCurrentRequest().Count;i++)
			{
				// Each pending request becomes an error response with empty data, sent on the next
				// Update; setting webClient to null makes late events fail the sender check.
				MainThreadResponese mainResponese=new MainThreadResponese();
				mainResponese.callBack= GetCurrentRequest()[i].callBack;
				mainResponese.code=httpReponceCode.error;
				mainResponese.data=string.Empty;
				failMianQueue.Add(mainResponese);
			}
			GetCurrentRequest().Clear();
			isRequesting=false;
			webClient=null;

		}
	}

	void Trigger_failQueue()
	{
		// Drained from the end, so failure callbacks run in reverse queue order.
		for(int i=failMianQueue.Count-1;i>=0;i--)
		{
			failMianQueue[i].Send();
			failMianQueue.RemoveAt(i);
		}
	}


	/// <summary>
	/// 主线程触发回调
	/// </summary>
	void Trigger_successQueue()
	{
		for(int i=0;i<GetSuccessmainQueue().Count;i++)
		{
			GetSuccessmainQueue()[i].Send();
			// The list is cleared only after its last callback; an empty list leaves isRequesting
			// unchanged.
			if(i==GetSuccessmainQueue().Count-1)
			{
				GetSuccessmainQueue().Clear();
				isRequesting=false;
			}
		}
	}

	public void BeginRequest(HttpRequest request)
	{
		lock(obj)
		{
			AddHttpRequest(request);
		}
	}

	/// <summary>
	/// 登录 login没有回调 所以有没有网络它都会走
	/// </summary>
	public void Login()
	{
		LoginPostRequest loginRequest = new LoginPostRequest();
		
		loginRequest.uname = Main.machine; //唯一标识车手
		
		loginRequest.ts = HttpUtility.GetTimeStamp(true);
		
		// The signature is built from the machine id and the timestamp.
		loginRequest.sign = HttpUtility.GetSign(loginRequest.uname, loginRequest.ts);
		
		loginRequest.auto = true;
		
		NetSave save = PlayerInfo.GetCurStatus();
		// Name and icon are sent only when a saved status exists.
		if(save != null)
		{
			loginRequest.name = save.racerName;
			
			loginRequest.icon = save.headID;
		}
		string requeData = JsonManager.ObjectToString(loginRequest);
	}


	/// <summary>
	/// 添加请求
	/// </summary>
	/// <param name="request">Request.</param>
	void AddHttpRequest(HttpRequest request)
	{
		// Only notice requests are queued, and one with the same requestType and type already
		// queued makes the new request a duplicate that is dropped.
		if(request==null||request.requestType!=HttpRequestType.notice)
			return;
		for(int i=0;i<GetCurrentRequest().Count;i++)
		{
			if(GetCurrentRequest()[i].requestType==request.requestType&&GetCurrentRequest()[i].type==request.type)
			{
				return;
			}
		}
		if(request.requestType == HttpRequestType.login)
		{
			GetCurrentRequest().Insert(0,request);
		}else
		{
			GetCurrentRequest().Add(request);
		}
	}


	public  void HttpPost(HttpRequest currentRequest)
	{
		webClient.Headers.Clear();
		string url=HttpUtility.GetUrl(currentRequest.requestType);
		Uri _uri=new Uri(url);
		webClient.Headers.Add("Content-Type","application/json");
		webClient.Headers.Add("Authorization",HttpUtility.GetAuthorization());
		Debug.Log("post请求url"+url);
		try
		{
			webClient.UploadStringAsync(_uri,"POST",currentRequest.dataString);
		}
		catch(System.Net.NetworkInformation.NetworkInformationException )
		{
			Debug.Log("Post网络已经关闭");
			Clear_all_callback();
		}
		
	}

	public  void HttpGet(HttpRequest currentRequest)
	{
		webClient.Headers.Clear();
		string url=HttpUtility.GetUrl(currentRequest.requestType,currentRequest.paramList);
			
		Debug.Log(url+string.Empty);
		Uri _uri=new Uri(url);

		webClient.Headers.Add("Content-Type","application/json");
		webClient.Headers.Add("Authorization",HttpUtility.GetAuthorization());
		try
		{
			webClient.DownloadStringAsync(_uri);
		}
		catch(NetworkInformationException  )
		{
			Debug.Log("Get网络已经关闭");
			Clear_all_callback();

		}

	}

	/// <summary>
	/// 子线程回调 然后放到队列中 主线程再触发
	/// </summary>
	/// <param name="sender">Sender.</param>
	/// <param name="e">E.</param>
	void GetCallBack(System.Object sender,DownloadStringCompletedEventArgs e)
	{
		Debug.Log("GetCallBack");
		if(!object.ReferenceEquals(sender,webClient))
			return;
		WebException exception=(WebException)e.Error;

		if(exception==null)
		{

			CommonMsg msg= JsonManager.StringToObject<CommonMsg>(e.Result);
			// If the body does not parse as CommonMsg, the head request stays queued and
			// isRequesting is reset, so Update sends it again.
			if(msg!=null)
			{
				MainThreadResponese mainResponese=new MainThreadResponese();
				mainResponese.code=httpReponceCode.success;
				mainResponese.data=e.Result;
				// Update always sends index 0, so the head of the queue is the request that just
				// finished.
				mainResponese.callBack=GetCurrentRequest()[0].callBack;
				GetSuccessmainQueue().Add(mainResponese);
				GetCurrentRequest().RemoveAt(0);


			}

		}else
		{
			HttpWebResponse response=exception.Response as HttpWebResponse ;
			// With no HTTP response, isRequesting stays true and only the limitTime timeout in
			// Update frees the queue.
			if(response==null)
			{
				Debug.Log("连接没有响应");
				return;
			}
			Debug.Log((int)(response.StatusCode)+"------responseCode");
			// On 401 the head request is kept and is sent again once isRequesting is reset below.
			if((int)(response.StatusCode)==401)
			{
				Login();
			}else
			{
				Clear_all_callback();
			}

		}
		isRequesting=false;

	}

	void PostCallBack(System.Object sender,UploadStringCompletedEventArgs e)
	{
		Debug.Log ("PostCallBack");
		if(!object.ReferenceEquals(sender,webClient))
			return;
		if(e.Cancelled)
		{
			Debug.Log("Post取消");
			webClient.Dispose();
			Thread.CurrentThread.Abort();
			return;
		}
		WebException exception=(WebException)e.Error;
		
		if(exception==null)
		{
			CommonMsg msg= JsonManager.StringToObject<CommonMsg>(e.Result);
			if(msg!=null)
			{
				// Login responses call back directly on the event thread instead of going through
				// the success queue.
				if(GetCurrentRequest()[0].requestType==HttpRequestType.login)
				{
					GetCurrentRequest()[0].callBack(httpReponceCode.success,e.Result);
					GetCurrentRequest().RemoveAt(0);
					isRequesting=false;
					return;
				}
				MainThreadResponese mainResponese=new MainThreadResponese();
				mainResponese.code=httpReponceCode.success;
				mainResponese.data=e.Result;
				mainResponese.callBack=GetCurrentRequest()[0].callBack;
				GetSuccessmainQueue().Add(mainResponese);
				GetCurrentRequest().RemoveAt(0);
				
				
			}
			
		}else
		{
			HttpWebResponse response=exception.Response as HttpWebResponse ;
			if(response==null)
			{
				Debug.Log("连接没有响应");
				return;
			}
			Debug.Log((int)(response.StatusCode)+"------responseCode");
			if((int)(response.StatusCode)==401)
			{
				Login();
			}else
			{
				Clear_all_callback();
			}
		
		}
		isRequesting=false;
		
	}

	/// <summary>
	/// 登录 暂时没有回调处理
	/// </summary>
	/// <param name="code">Code.</param>
	/// <param name="obj">Object.</param>
	void CommonCallBack(httpReponceCode code,string obj)
	{
		if(code==httpReponceCode.success)
		{
			Message<LoginPostResponce> rs=JsonManager.StringToObject<Message<LoginPostResponce>>(obj);
			HttpUtility.token=string.Empty;
			// Stores the new token and the player id from the login response.
			HttpUtility.token=rs.data.token;
			Save.GetNetData().SetMyId(rs.data.id);
			Debug.Log ("lgoin成功");
		}else
		{
			Debug.Log ("lgoin失败");
			Clear_all_callback();
		}
		isRequesting=false;
	}
}

public class MainThreadResponese
{

	public httpReponceCode code;
	public string data;
	public HttpResponceDelegate callBack;

	public void Send()
	{

		// callBack must be set; invoking a null delegate throws NullReferenceException.
		callBack(code,data);
	}



}
