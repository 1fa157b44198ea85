/*
 * Debug driver for play testing: keyboard input steers the player and triggers a story, and
 * callbacks spawn loaded assets or play audio. Start stores the instance used by the static
 * GetScaleMove and registers for the enter-scene event. Update ignores all keys while a story runs
 * or lockInput is set.
 */
using UnityEngine;
using System.Collections;

public class Test : MonoBehaviour
{
	private SceneObject m_SceneObj;
	private bool isUILoaded = false;
	public bool m_CanShow = false;
	public float scaleMove = 0.65f;
	static int storyId = 0;

	public static string m_OrtherMsg = "a:";
	public static string payMsg = string.Empty;
    public static string carSpeed;
    bool m_ShowSpeed;

    public static bool lockInput = false;
	void Start ()
    {
		m_Instance = this;
        EventManager.RegisterEvent(EventKey.EnterScene, EventHandle);

	}

	/// <summary>
	/// Set in Start, so GetScaleMove works only after a Test component has started.
	/// </summary>
	static Test m_Instance = null;
	public static float GetScaleMove()
	{
		return m_Instance.scaleMove;
	}

	void Update ()
    {
		if(StoryManager.InStory){
			return;
		}
        if (lockInput)
        {
            return;
        }
		// A and D each pair a key-down, which starts horizontal movement and friction effect 0 or
		// 1, with a key-up that ends both, so each direction tracks its own key.
		if (Input.GetKeyDown(KeyCode.A))
        {
            WeaponEvent.ShowFrictionFx(0);
			PlayerManager.EnterHorMove(MoveType.Left);
		}
		if(Input.GetKeyUp(KeyCode.A)){
            WeaponEvent.HideFrictionFx(0);
			PlayerManager.LevelHorMove(MoveType.Left);
		}
		if(Input.GetKeyDown(KeyCode.D)){
            WeaponEvent.ShowFrictionFx(1);
            PlayerManager.EnterHorMove(MoveType.Right);
		}
		if(Input.GetKeyUp(KeyCode.D)){
            WeaponEvent.HideFrictionFx(1);
			PlayerManager.LevelHorMove(MoveType.Right);
		}
        if (Input.GetKeyDown(KeyCode.B))
        {          
            DialogueManager.Instance.Init();
            StoryManager.ActiveStory(1001);
        }
        // F13 toggles the speed read-out drawn in OnGUI; F14 clears the player's keys when a
        // player exists.
        if (Input.GetKeyDown(KeyCode.F13))
        {
            m_ShowSpeed = !m_ShowSpeed;
        }
        if (Input.GetKeyDown(KeyCode.F14))
        {
            if (PlayerManager.GetPlayer() != null)
            {
                PlayerManager.GetPlayer().ClearKey();
            }
        }
	}

    private void PayBack(bool pSucceed, object[] pArgs)
    {
        Debug.Log("PayBack is " + pSucceed);
    }
    void OnGUI()
    {
        if (m_ShowSpeed)
        {
            if(PlayerManager.GetPlayer() != null)
            {
                GUILayout.Label("当前真实速度:" + PlayerManager.playerSpeed.ToString() + "(米/s)");
                GUILayout.Label("移动距离:" + PlayerManager.GetPlayer().Position().ToString() + "(米)");
            }               
        }
    }
	
	/// <summary>
	/// Resets the new object's local position, rotation and scale before activating it.
	/// </summary>
	void FinishLoadFx(AssetResOut pAssetResout,params object[] pArgs){
		GameObject go = pAssetResout.CreateGameObject();
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		go.transform.localRotation = Quaternion.Euler(Vector3.zero);
		go.SetActive(true);
	}

	void LoadBatchCallBack(float pProgress, object[] pArgs)
	{
		// Ignores progress reports until loading completes, then spawns ten copies of the loaded
		// grass asset at one fixed position, each with a random rotation on every axis.
		if(pProgress < 1) return;
		for(int i = 0 ; i < 10 ; i++){
			AssetResOut nAssetOut = AssetManager.GetFinishLoadAsset("ExportRes/sm/grass.unity3d");
			GameObject go = nAssetOut.CreateGameObject();
			go.transform.position = new Vector3(0,1,-4.280794f);
			go.transform.rotation = Quaternion.Euler(new Vector3(Random.Range(-180,180),Random.Range(-180,180),Random.Range(-180,180)));
		}
	}

	void CallBack (object[] pObjects)
	{

	}

	public void LoadTrack()
    {
	}

	IEnumerator DoLoadAsset()
	{
	    // Once the request finishes, its text or its error is written to m_OrtherMsg.
	    string _path = "file:/data/data/res/myData.txt";
        WWW _newWWW = new WWW(_path);
        yield return _newWWW;
	    if (_newWWW.error != null)
	    {
	        m_OrtherMsg = _newWWW.error;
	    }
	    else
	    {
            m_OrtherMsg = "LoadMsg = " + _newWWW.text;
	    }
	}

	public void EventHandle (object[] pArgs)
    {

	}

	/// <summary>
	/// Plays the loaded clip on a loop through the main camera's AudioSource, which must exist.
	/// </summary>
	public void LoadCallBack(AssetResOut pAssetResout, params object[] pArgs)
	{
		AudioSource nAudioSource = Camera.main.GetComponent<AudioSource>();
		nAudioSource.clip = pAssetResout.GetAudioClip();
		nAudioSource.loop = true;
		nAudioSource.Play();
	}

	public void ShowMsg(){
		if(!m_CanShow) {
			return;
		}
	}

	public static void ShowStory(int pStoryId,string pMsg)
	{
		storyId = pStoryId;
		Debug.Log("msg = " + pMsg);
	}
}
