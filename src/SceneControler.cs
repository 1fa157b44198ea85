/*
 * Builds and runs a race scene from XML and CSV configuration. SceneManager.Init loads environment
 * events and then tracks; TrackData turns each node of Config/Track.xml into a Track whose roads
 * come either from a fixed list (type 0) or from RoadModel and RoadModelItem groups drawn at
 * random whenever useRoadList is read. EnterScene releases any active SceneObject and constructs a
 * new one, which picks a random track for the level and starts loading. The skybox, CG and player
 * callbacks then advance the progress bar, enter the GK and apply environment events through
 * SceneManager.SetEnvironment. LevelScene tears this down and restores default render settings.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml;
using Object = UnityEngine.Object;

public class SceneConst
{
    /// <summary>
    /// 主干路名字
    /// </summary>
    public const string RoadMiddle = "RoadMiddle";
    /// <summary>
    /// 入口转弯路名字
    /// </summary>
    public const string EnterTurn = "EnterTurn";
    /// <summary>
    /// 水平转弯路名字
    /// </summary>
    public const string LevelTurn = "LevelTurn";
    /// <summary>
    /// 道路名字
    /// </summary>
    public const string Roadway = "Roadway";
    /// <summary>
    /// 道路连接点名字
    /// </summary>
    public const string RoadLink = "RoadLink";
    /// <summary>
    /// 路径点名字
    /// </summary>
    public const string RoadPoint = "RoadPoint";
    public const string LeftSide = "LeftSide";
    public const string RightSide = "RightSide";
    public const string RoadSide = "RoadSide";
    /// <summary>
    /// 出轨保护左侧挡板
    /// </summary>
    public const string RoadSideL = "RoadSideL";
    /// <summary>
    /// 出轨保护右侧挡板
    /// </summary>
    public const string RoadSideR = "RoadSideR";
    public const string RoadMark = "RoadMark";
    public const string Tunnel = "TUNNEL";
    public const string Bridge = "BRIDGE";
}

public class SceneDispose
{
    public static List<float> LanePointList = new List<float>() { -7.5f, -4.5f, -1.5f, 1.5f, 4.5f, 7.5f };

    /// <summary>
    /// Each Sky (type 2) sets pSkyBoxId and is left out; everything else is appended to
    /// pLessEventList, which is created when null. With several sky events the last wins; with none
    /// pSkyBoxId keeps the caller's value. Example: [fog, sky with skybox_id 12, weather] gives 12
    /// and [fog, weather].
    /// </summary>
    public static void PartSkyBoxId(List<Environment_event> pBaseEventList, ref List<Environment_event> pLessEventList, ref int pSkyBoxId)
    {
        if (pLessEventList == null)
            pLessEventList = new List<Environment_event>();
        for (int i = 0; i < pBaseEventList.Count; ++i)
        {
            if (pBaseEventList[i].type == 2)
            {
                pSkyBoxId = ((Sky)pBaseEventList[i]).skybox_id;
            }
            else
            {
                pLessEventList.Add(pBaseEventList[i]);
            }
        }
    }
}


/// <summary>
/// 场景管理器
/// </summary>
public class SceneManager : ManagerBase
{
    public static readonly SceneManager Instance = new SceneManager();

    public static bool showOvertakeFx = false;  //是否播放超车特效，策划配置

    /// <summary>
    /// Order matters: Track.Init resolves its environment ids through EnvironmentData, so that
    /// table must be loaded first.
    /// </summary>
    public override void Init()
    {
        EnvironmentData.Instance.InitData();
        TrackData.Instance.SetTrackData();
    }

    /// <summary>
    /// 进入场景
    /// </summary>
    /// <param name="pSceneId"></param>
    public static void EnterScene(int pSceneId)
    {
        // Only one SceneObject is active; the old one frees its NPCs, player and asset groups
        // before the new constructor starts loading.
        if (Instance.m_ActiveScene != null)
            Instance.m_ActiveScene.Release();
        Instance.m_ActiveScene = new SceneObject(pSceneId);
    }

    /// <summary>
    /// 离开场景
    /// </summary>
    public static void LevelScene()
    {
        //关闭NPC刷新
        NPCBirthMgr.SetInNpcBirth(false);
        NpcReverse.SetInUpdate(false);


        // The asset and pool unload below runs only when a scene was active, which is why
        // m_ActiveScene is cleared after it.
        if (Instance.m_ActiveScene != null)
            Instance.m_ActiveScene.Release();

        // 原audiomanager播放一个背景音乐会在管理器析构的时候同时释放同时播放的音乐, 而options不释放，现在关闭，引起stopall不执行，确保该音乐播放结束
        AudioManager.Instance.StopAudio(Config.DriftAudio);

        AudioManager.Instance.StopAll();

        AudioManager.Instance.PlayAudio(Config.BgMusic, -1f);


        // Per-run state held in statics and singletons is reset here so none of it carries into
        // the next EnterScene.
        PackManager.Coin = 0;
        RenderSettings.skybox = null;
        ShootManager.Instance.ResetWeapon();
        ShootManager.Instance.ClearPlayerWeaponDict();
        if (Instance.m_ActiveScene != null)
        {
            AssetManager.UnloadAllNotUserAsset();
            ObjectPoolManger.GetInstance().Release();
        }

        Instance.m_ActiveScene = null;
        SectionMgr.ClearSection();
        NitrogenMgr.Instance.StopUpgradeAll();
        BuffManager.Instnace.StopAll();
        CameraEffectMgr.Instance.Clear();
        HUDRoot.Instance.Clear();
        // 清空场景雾
        SceneObject.Set_fog_default();

        GKManager.StopCurGK();
        // 隐藏BOSS血量条
		UIGame game = UIManager.GetUI<UIGame>(true);
		game.bossHP.gameObject.SetActive(false);
        CamerFollow.LockCameraFollow();
       Fly.isInFly = false;
    }



    /// <summary>
    /// This wrapper and GetPoint do nothing, or return null, when no scene is active, such as
    /// between LevelScene and the next EnterScene.
    /// </summary>
    public static void CreateNextRoad()
    {
        if (Instance.m_ActiveScene == null)
            return;

        Instance.m_ActiveScene.CreateNextRoad();
    }

    public static Transform GetPoint(float pRoadLen)
    {
        if (Instance.m_ActiveScene == null)
            return null;

        return Instance.m_ActiveScene.GetPoint(pRoadLen);
    }

    /// <summary>
    /// Applies each event by its type byte: 1 fog, 2 sky, 3 weather, 4 ambient light; other values
    /// and a null list are ignored. A sky event swaps the skybox only when skybox_id is above 0 and
    /// passes false, so FinishLoadSkybox does not enter the GK again.
    /// </summary>
    public static void SetEnvironment(List<Environment_event> en)
    {
        if (Instance.m_ActiveScene == null)
            return;

        if(en != null)
        {
            for (int i = 0; i < en.Count; i++)
            {
                if (en[i].type == 1)
                {
                    Fog f = (Fog)en[i].Get_instance();
                    Instance.m_ActiveScene.SetFog(f);
                }
                else if (en[i].type == 2)
                {
                    Sky s = (Sky)en[i].Get_instance();
                    if (s.skybox_id > 0)
                        Instance.m_ActiveScene.SetSkybox(s.skybox_id, false);
                }
                else if (en[i].type == 3)
                {
                    Weather w = (Weather)en[i].Get_instance();
                    Instance.m_ActiveScene.SetWeather(w);
                }
                else if (en[i].type == 4)
                {
                    EnvironmentLight l = (EnvironmentLight)en[i].Get_instance();
                    Instance.m_ActiveScene.SetEnvironmentLight(l);
                }
            }
        }            
    }

    public static SceneObject GetCurSceneObj()
    {
        return Instance.m_ActiveScene;
    }

    #region private/protected member
    private SceneObject m_ActiveScene;
    #endregion

    /// <summary>
    /// 当玩家加载完成
    /// </summary>
    public static void FinishLoadPlayer()
    {
        if (Instance.m_ActiveScene == null)
            return;
        Instance.m_ActiveScene.FinishLoadPlayer();
        GKObject gkObj = GKManager.CurGKObject();

        // Actors are paused unless a story is playing; the end of the count-down
        // (GKManager.EndCountDown) resumes them.
        bool pause = !StoryManager.InStory;

        NPCManager.ActorNpcPuase(pause);

        PlayerManager.GetPlayer().Puase(pause);

        NPCManager.Puase(pause);

        // Nitrogen is set up only for GKs that are not shoot stages; a null GK skips it too.
        if (gkObj != null && !gkObj.inShoot)
        {
            NitrogenMgr.Instance.Initialize();
            NitrogenMgr.Instance.Execute();
        }
    }

    public static void FinishLoadCG()
    {
        if (Instance.m_ActiveScene == null)
            return;


        Instance.m_ActiveScene.FinishLoadCG();
    }
}

/// <summary>
/// 当前场景
/// </summary>
public class SceneObject
{
    public int sceneId;

    /// <summary>
    /// 构造场景
    /// </summary>
    /// <param name="pSceneId"></param>
    public SceneObject(int pSceneId)
    {
        // The bar restarts before anything loads; OnFinishFirstLoad (0.2), FinishLoadSkybox (0.5)
        // and FinishLoadPlayer (0.1) add to it.
        LoadProgress.RestartProgress();
        sceneId = pSceneId;
        m_RoadLenList = new List<float>();
        Level levelInfo = CsvTable<Level>.GetRow(pSceneId);
        int[] trackIdArray = levelInfo.TrackID;
        // Random.Range with int bounds excludes the upper bound, so every TrackID entry has an
        // equal chance; e.g. {4, 9} gives track 4 or 9. An id missing from Track.xml leaves
        // m_Track null after GetTrack logs an error.
        int id = trackIdArray[UnityEngine.Random.Range(0, trackIdArray.Length)];
        m_Track = TrackData.Instance.GetTrack(id);
        SectionMgr.SetSectionData(m_Track);

        // story
        StoryManager.TryMarkStoryGK(sceneId);


        // 超车效果
        SceneManager.showOvertakeFx = (levelInfo.ShowOTFx != 0);
        // Road loading is handed to SceneLoad last, after m_Track and the section data are set.
        SetAllUseRoad();
    }

    /// <summary>
    /// 设置使用道路
    /// </summary>
    private void SetAllUseRoad()
    {
        SceneLoad.EnterSceneLoad();
        SceneLoad.CreateNextRoad(3, false);
    }

    public void CreateNextRoad(int pCreateCount = 1, bool pDeleteOldRoad = true)
    {
    }

    

    /// <summary>
    /// 完成第一次Load
    /// </summary>
    public void OnFinishFirstLoad()
    {
        // Sky events are split off and the skybox is loaded with pFirtsEnter true, so only this
        // load runs the GK entry in FinishLoadSkybox; the rest go through
        // SceneManager.SetEnvironment, which would otherwise load the sky again with false.
        // Without a sky event, id stays 0 and SetSkybox(0, true) is still called.
        LoadProgress.AddProgress(1f, 0.2f);
        // Fix BUG5567: 场景证件号17271里边重置该GK时（点击重置按钮），最开始的默认天空和雾有效果闪现出来
        int id = 0;
        List<Environment_event> lessEvent = null;
        SceneDispose.PartSkyBoxId(m_Track.en_event_list, ref lessEvent, ref id);
        SetSkybox(id, true);
        SceneManager.SetEnvironment(lessEvent);
    }

    /// <summary>
    /// Answers from the first sky event in the track's list only; with none it logs an error and
    /// returns false.
    /// </summary>
    public bool IsNightSkyBox()
    {
        for(int i=0; i<m_Track.en_event_list.Count; i++)
        {
            if (m_Track.en_event_list[i].type == 2)
            {
                return ((Sky)m_Track.en_event_list[i]).IsNightSkybox();
            }
        }

        Debug.LogError("获取天空盒类型错误");
        return false;
    }

    /// <summary>
    /// A missing Model row is logged and gives an empty path. Requesting the path already in use
    /// returns at once, with no unload or reload, and then FinishLoadSkybox does not run even for
    /// pFirtsEnter true. Otherwise the previous skybox asset is unloaded before the new load
    /// starts.
    /// </summary>
    public void SetSkybox(int pSkyboxId, bool pFirtsEnter)
    {
        Model skyModel = CsvTable<Model>.GetRow(pSkyboxId);

        if( skyModel == null)
        {
            ToolLog.LogError(LogUser.All, "SkeyBox:Model is null of ", pSkyboxId);
        }

        string skyPath = skyModel != null ? skyModel.AssetPath : string.Empty;
        
        if (skyPath.Equals(m_SkyboxPath))
            return;
        if (!string.IsNullOrEmpty(m_SkyboxPath))
            AssetManager.UnLoad(m_SkyboxPath);
        m_SkyboxPath = skyPath;
        AssetManager.LoadAsync(this, m_SkyboxPath, FinishLoadSkybox, ConstGroupId.ScenceGroupId, pFirtsEnter);
    }

    /// <summary>
    /// Linear mode fades fog between RenderSettings.fogStartDistance and fogEndDistance, which this
    /// method leaves unchanged; fogDensity is used by the exponential modes.
    /// </summary>
    public void SetFog(Fog fog)
    {
        RenderSettings.fog = fog.enable;
        RenderSettings.fogMode = FogMode.Linear;
        RenderSettings.fogDensity = fog.fogDensity;
        RenderSettings.fogColor = fog.color;

        
    }
    
    /// <summary>
    /// Static so LevelScene can call it with no SceneObject left. Restores fixed defaults (fog off,
    /// exponential squared, density 0.1, mid grey, white ambient) and destroys the shared weather
    /// object; resetting weatherId lets the next SetWeather load even the same model.
    /// </summary>
    public static void Set_fog_default()
    {
        RenderSettings.fog = false;
        RenderSettings.fogMode = FogMode.ExponentialSquared;
        RenderSettings.fogDensity = 0.1f;
        RenderSettings.fogColor = new Color(0.5f, 0.5f, 0.5f);
        RenderSettings.ambientLight = new Color(1f, 1f, 1f);		// 场景环境光反光
        Object.Destroy(weather_go);

        weatherId = 0;
    }

    public void SetEnvironmentLight(EnvironmentLight light)
    {
        RenderSettings.ambientLight = light.color;
    }

    /// <summary>
    /// Model 0 removes the weather. The model already in weatherId returns early, and weatherId is
    /// set before loading, so repeats during a load are ignored too. The old asset is unloaded only
    /// when its path differs; Finish_load_weather then replaces weather_go.
    /// </summary>
    public void SetWeather(Weather we)
    {
        if (we.model == 0)
        {
            Object.Destroy(weather_go);
            weatherId = 0;
            return;
        }

        if (we.model == weatherId)
            return;

        weatherId = we.model;

        Model weatherModel = CsvTable<Model>.GetRow(we.model);

        if(weatherModel == null)
        {
            ToolLog.LogError(LogUser.All, "weather:Model is null of ", we.model);
        }

        string weatherPath = weatherModel != null ? weatherModel.AssetPath : string.Empty;

        if (!string.IsNullOrEmpty(weather_path) && !weather_path.Equals(weatherPath))
            AssetManager.UnLoad(weather_path);

        weather_path = weatherPath;
        AssetManager.LoadAsync(this, weather_path, Finish_load_weather, ConstGroupId.ScenceGroupId);
    }

    /// <summary>
    /// Static, so the weather object and its model id outlive a SceneObject and are shared with
    /// Set_fog_default; weather_path is per instance.
    /// </summary>
    static GameObject weather_go;
    static int weatherId = 0;

    void Finish_load_weather(AssetResOut pAssetResout, params object[] pArgs)
    {
        // Each finished load makes a new object parented to the main camera, so the weather
        // follows the view. An earlier weather_go is destroyed first.
        if (weather_go != null)
            Object.Destroy(weather_go);
        weather_go = pAssetResout.CreateGameObject();
        // Kept inactive while it is reparented and reset to the camera's origin, then shown.
        weather_go.SetActive(false);
        weather_go.transform.parent = Camera.main.transform;
        weather_go.transform.localScale = Vector3.one;
        weather_go.transform.localPosition = Vector3.zero;
        weather_go.transform.localEulerAngles = Vector3.zero;
        weather_go.SetActive(true);
        
    }


    /// <summary>
    /// 天空盒加载完成
    /// </summary>
    /// <param name="pAssetResout"></param>
    private void FinishLoadSkybox(AssetResOut pAssetResout, params object[] pArgs)
    {
        LoadProgress.AddProgress(1f, 0.5f);
        Material skyMat = pAssetResout.GetObject<Material>();
        RenderSettings.skybox = skyMat;

        // pArgs[0] is read as the pFirtsEnter flag given to LoadAsync in SetSkybox. Later sky
        // changes only swap the material; the first entry also enters the GK, calls
        // SceneLoad.ReNotice, clears the saved first-enter flag and loads the GK's CG objects.
        bool isFirstEnter = (bool)pArgs[0];
        if (!isFirstEnter) return;
        GKObject gk = GKManager.GetGKObject(sceneId);

        GKManager.EnterGK(sceneId);
        SceneLoad.ReNotice();
        m_FirstLoad = false;
        Save.GetGKData().SetFirstEnter(false);
        CGManager.LoadCGObjs(gk.cgData.cgObjectList);
    }

    /// <summary>
    /// Resets overtaking, starts the level music, sets up parts and resets the player, in that
    /// order.
    /// </summary>
    public void FinishLoadCG()
    {
        OverTakeCar.ResetOverTake();
        PlayBgMusic();
        SetPartsInfo();
        PlayerManager.ResetPlayer();
    }

    /// <summary>
    /// 完成玩家加载
    /// </summary>
    public void FinishLoadPlayer()
    {
        CamerFollow.ResetCamera();
        
        GKObject curGK = GKManager.GetGKObject(sceneId);
        // 非故事背景不显示玩家
        if ((GKType.story == curGK.gkType)
            || (GKType.CgShow == curGK.gkType))
        {
            PlayerManager.GetPlayer().HidePlayer();
        }
       
        // 如果有故事,播放故事
		curGK.ActiveStory();

        // Shoot GKs get a speed-line effect on the car body's root transform; the null check skips
        // it when no player exists.
        if (curGK.inShoot)
        {
            PlayerObject p = PlayerManager.GetPlayer();
            if (p != null)
            {
                p.SpeedLine = new FxLoder();
                p.SpeedLine.LoadFx(1031, p.CarBody.transform.root, true);
            }
        }

        EventManager.TriggerEvent(EventKey.EnterScene, true, sceneId);

        LoadProgress.AddProgress(1f, 0.1f);
        // The scene's steps add up to 0.9; the player is the last one, so the bar is filled here.
        LoadProgress.FullProgress();
    }

    private void NoticeLoadOneLoad(bool pDeleteOld)
    {
    }

    public Transform GetPoint(float pRoadLen)
    {
            return null;
    }

    /// <summary>
    /// 释放
    /// </summary>
    public void Release()
    {
        // Undoes what loading created: props, NPCs and player are cleared, then the scene and
        // player asset groups, the skybox and CG objects are unloaded. Weather and render settings
        // are left to LevelScene through Set_fog_default.
        CamerFollow.SetEnable(true);
        PropBirthMgr.Instance.StopBrith();
        PropBirthMgr.Instance.ClearAll();
        NPCManager.ClearAllNpc();
        PlayerManager.ClearPlayer();
        AssetManager.UnloadGroup(ConstGroupId.ScenceGroupId);
        AssetManager.UnloadGroup(ConstGroupId.PlayerGroupId);
        AssetManager.UnLoad(m_SkyboxPath);
        CGManager.ClearCG();
    }
    #region private/protected member

    
    private Track m_Track;
    private List<float> m_RoadLenList;
    private string m_SkyboxPath;
    private string weather_path;
    private bool m_FirstLoad = true;

    private bool m_InRecNow;

    #endregion

    public void PlayBgMusic()
    {
        // Music comes from the Level row of sceneId; StopAll first ends the menu music LevelScene
        // started.
        AudioManager.Instance.StopAll();
        
        int audioId = CsvTable<Level>.GetRow(sceneId).Music;
        AudioManager.Instance.PlayAudio(audioId, -1);
        AudioManager.Instance.CurBgAudioId = audioId;
    }

    public void SetPartsInfo()
    {
        PeiJianDispose.instance.Init();
    }

    GKType GetGKType()
    {
        GKObject curGK = GKManager.GetGKObject(sceneId);
        return curGK.gkType;
    }
}

/// <summary>
/// One entry in a track's road sequence: which road, how many times (roadCount) and the environment
/// events attached to it.
/// </summary>
public class UseRoad
{
    public int roadId;
    public int roadCount;
    public bool isRoadModel; //模型道路，用于第一个

    public List<Environment_event> en_event;

    public UseRoad()
    {

    }

    /// <summary>
    /// Copies the three value fields only; the copy's en_event is null.
    /// </summary>
    public UseRoad Clone()
    {
        UseRoad newusePoad = new UseRoad();
        newusePoad.roadId = this.roadId;
        newusePoad.roadCount = this.roadCount;
        newusePoad.isRoadModel = this.isRoadModel;
        return newusePoad;
    }

}
public class RoadNode
{
    /// <summary>
    /// config col, 例如: 258,4,3;省略第二项时默认为1，省略第三项时默认为第二项的值
    /// </summary>
    /// <param name="pRoadNodeText"></param>

    public RoadNode(string pRoadNodeText)
    {
        // Example: "258,4,3" gives roadId 258, count 4, maxContinuous 3; "258,4" gives
        // maxContinuous 4; "258" gives count 1 and maxContinuous 1. A part that fails TryParse
        // becomes 0.
        string[] cutRoadArray = pRoadNodeText.Split(new char[] { ConstString.DOUHAO });

        if (cutRoadArray.Length <= 0)
        {
            return;
        }

        int.TryParse(cutRoadArray[0], out roadId);

        if (cutRoadArray.Length <= 1)
        {
            count = 1;
        }
        else
        {
            int.TryParse(cutRoadArray[1], out count);
        }

        if (cutRoadArray.Length <= 2)
        {
            maxContinuous = count;
        }
        else
        {
            int.TryParse(cutRoadArray[2], out maxContinuous);
        }

    }

    public int roadId;

    public int count;

    public int maxContinuous;

    /// <summary>
    /// Draws of this node in the current GetUseRoads pass; reset to 0 at the start of each pass.
    /// </summary>
    public int curCount;

    public UseRoad ToUseRoad()
    {
        UseRoad newuseroad = new UseRoad();
        newuseroad.roadId = roadId;
        newuseroad.roadCount = count;
        return newuseroad;
    }
}


public class RoadModelItem
{
    /// <summary>
    /// The text is a ';' list of RoadNode entries and m_RoadCount sums their counts, e.g.
    /// "258,4;300,2" gives 6 draws. Environment ids come from this node's own environment attribute
    /// and stay null without it.
    /// </summary>
    public RoadModelItem(XmlNode pNode, List<Environment_event> track_event)
    {
        m_RoadNodeList = new List<RoadNode>();

        string[] count_array = pNode.InnerText.Split(new char[]{';'});
        string str = XMLManager.GetAttributes(pNode, "environment", string.Empty);

        track_en_event = null;

        if( !string.IsNullOrEmpty(str)  )
        {
            track_en_event = new List<Environment_event>();
            string[] en_id_array = str.Split(new char[] { ';' });
            for(int i=0; i<en_id_array.Length; i++)
            {
                track_en_event.Add(EnvironmentData.Instance.GetEnvironment(en_id_array[i]));
            }
            
        }
        

        foreach(string item in count_array)
        {
            RoadNode newRoadMode = new RoadNode(item);
            m_RoadCount += newRoadMode.count;
            m_RoadNodeList.Add(newRoadMode);
        }
    }

    /// <summary>
    /// Appends m_RoadCount random draws to pList. A node leaves the pool once drawn count times. A
    /// node drawn again in a run, or any node with maxContinuous 1 or less, is set aside for one
    /// draw when its run reaches maxContinuous and at least two nodes remain. With every count at
    /// least 1, each node is drawn exactly count times.
    /// </summary>
    public void GetUseRoads(List<UseRoad> pList)
    {
        List<RoadNode> temp = new List<RoadNode>();
        foreach (RoadNode node in m_RoadNodeList)
        {
            node.curCount = 0;
            temp.Add(node);
        }
        RoadNode curRoadNode;
        UseRoad curUseRoad;
        RoadNode prevRoadNode = null;
        RoadNode saveRoadNode = null;
        int continuousCount = 0;
        for (int i = 0; i < m_RoadCount; i++ )
        {
            if (temp.Count <= 0)
            {
                return;
            }
            curRoadNode = temp[UnityEngine.Random.Range(0, temp.Count)];
            // Re-adding after the draw keeps the set-aside node out of exactly one pick.
            if (saveRoadNode != null)
            {
                temp.Add(saveRoadNode);
                saveRoadNode = null;
            }

            curRoadNode.curCount = curRoadNode.curCount + 1;
            if (curRoadNode.curCount >= curRoadNode.count)
            {
                temp.Remove(curRoadNode);
                prevRoadNode = null;
                continuousCount = 0;
            }
            else if (prevRoadNode == curRoadNode || curRoadNode.maxContinuous <= 1)
            {
                // Trace for a node "5,5,2" drawn three times in a row with others in the pool: the
                // first draw sets prevRoadNode with continuousCount 0, the second makes it 1, the
                // third makes 2, which reaches maxContinuous and sets the node aside.
                continuousCount = continuousCount + 1;
                if (curRoadNode.maxContinuous <= continuousCount && temp.Count >= 2)
                {
                    //暂时保存起来，使用更多的道路，下一次添加回来
                    saveRoadNode = curRoadNode;
                    temp.Remove(curRoadNode);
                    prevRoadNode = null;
                    continuousCount = 0;
                }
            }
            else
            {
                prevRoadNode = curRoadNode;
                continuousCount = 0;
            }
            curUseRoad = curRoadNode.ToUseRoad();
            curUseRoad.en_event = track_en_event;
            // The very first road of the whole list is not marked, because pList is still empty
            // then.
            if (i == 0 && pList.Count != 0) // 每段的第一个road字段
            {
                curUseRoad.isRoadModel = true;
            }
            pList.Add(curUseRoad);
        }
    }

    private List<RoadNode> m_RoadNodeList;
    private int m_RoadCount;
    private List<Environment_event> track_en_event;
}

public class RoadModel
{
    public RoadModel(XmlNode pNode, List<Environment_event> en)
    {
        m_RoadModelItemList = new List<RoadModelItem>();

        XmlNodeList nodeList = pNode.ChildNodes;

        foreach (XmlNode node in nodeList)
        {            
            RoadModelItem newRoadModelItem = new RoadModelItem(node, en);
            m_RoadModelItemList.Add(newRoadModelItem);
        }
    }

    /// <summary>
    /// Items append into the same list in XML order.
    /// </summary>
    public void GetUseRoads(List<UseRoad> pList)
    {
        foreach (RoadModelItem item in m_RoadModelItemList)
        {
            item.GetUseRoads(pList);
        }
    }

    List<RoadModelItem> m_RoadModelItemList;
}

/// <summary>
/// 赛道
/// </summary>
public class Track
{
    public int trackId;
    public List<UseRoad> m_UseRoadList;


    //赛道类型
    private int m_TrackType;
    private XmlNode m_TrackNode;
    private List<RoadModel> m_RoadModelList;

    public List<Environment_event> en_event_list = new List<Environment_event>();

    public Track()
    {

    }

    /// <summary>
    /// id and type go through TryParse, so bad text gives 0 and a missing type means 0. environment
    /// defaults to "0", so without it an event with Id 0 must exist or GetEnvironment throws. Type
    /// 0 builds the road list once here; other types keep RoadModels for later draws.
    /// </summary>
    public void Init(XmlNode pTrackNode)
    {
        int.TryParse(XMLManager.GetAttributes(pTrackNode, "id", string.Empty), out trackId);
        int.TryParse(XMLManager.GetAttributes(pTrackNode, "type", "0"), out m_TrackType);

        string en_str = XMLManager.GetAttributes(pTrackNode, "environment", "0");
        string[] s = en_str.Split(new char[] { ';' });

        en_event_list.Clear();
        for(int i=0; i<s.Length; i++)
        {
            en_event_list.Add(EnvironmentData.Instance.GetEnvironment(s[i]));
        }
        
        m_TrackNode = pTrackNode;
        if (m_TrackType == 0)
        {
            LoadTrackTypeOf_0();
        } else
        {
            m_RoadModelList = new List<RoadModel>();
            XmlNodeList nodeList = m_TrackNode.ChildNodes;
            foreach (XmlNode node in nodeList)
            {                
                m_RoadModelList.Add(new RoadModel(node, null));
            }
        }
    }

    /// <summary>
    /// For a non-zero type each read rebuilds m_UseRoadList with new random draws, so two reads
    /// give different sequences.
    /// </summary>
    public List<UseRoad> useRoadList
    {
        get
        {
            if (m_TrackType == 0)
            {
                return m_UseRoadList;
            }

            LoadTrackTypeOf_1();
            return m_UseRoadList;
        }
    }

    /// <summary>
    /// Each child node is one segment whose text is a ';' list of "roadId,count", e.g. "258,4;300"
    /// gives 258 four times and 300 once. A segment's roads share its environment list; the first
    /// segment falls back to the track's list, later ones get null.
    /// </summary>
    private void LoadTrackTypeOf_0()
    {
        XmlNodeList nodeList = m_TrackNode.ChildNodes;
        m_UseRoadList = new List<UseRoad>();
        foreach (XmlNode node in nodeList)
        {
            string[] cutRoadArray = node.InnerText.Split(new char[] { ';' });

            if (cutRoadArray.Length <= 0)
                continue;

                string str = XMLManager.GetAttributes(node, "environment", string.Empty);

                List<Environment_event> event_list = null;

                if (!string.IsNullOrEmpty(str))
                {
                    string[] en_id_array = str.Split(new char[] { ';' });
                    event_list = new List<Environment_event>();

                    for (int i = 0; i < en_id_array.Length; i++)
                    {
                        event_list.Add(EnvironmentData.Instance.GetEnvironment(en_id_array[i]));
                    }

                }

                for (int i = 0; i < cutRoadArray.Length; ++i)
                {
                    UseRoad newUseRoad = new UseRoad();

                    if (node == nodeList[0] && event_list == null)
                    {

                        newUseRoad.en_event = en_event_list;
                    }
                    else
                    {
                        
                        newUseRoad.en_event = event_list;
                    }

                    string[] roadTypeData = cutRoadArray[i].Split(new char[] { ConstString.DOUHAO });
                    int.TryParse(roadTypeData[0], out newUseRoad.roadId);

                    if (roadTypeData.Length == 1)
                    {
                        newUseRoad.roadCount = 1;
                    }
                    else
                    {
                        int.TryParse(roadTypeData[1], out newUseRoad.roadCount);
                    }

                    m_UseRoadList.Add(newUseRoad);
                }
           
        }
    }
    /// <summary>
    /// After each model appends, the list's first road takes the track's events if it has none.
    /// </summary>
    private void LoadTrackTypeOf_1()
    {
        XmlNodeList nodeList = m_TrackNode.ChildNodes;
        m_UseRoadList = new List<UseRoad>();
        foreach (RoadModel model in m_RoadModelList)
        {
            model.GetUseRoads(m_UseRoadList);
            if (m_UseRoadList[0].en_event == null)
            {
                m_UseRoadList[0].en_event = en_event_list;
            }
        }
    }
}

public class TrackData
{
    public static readonly TrackData Instance = new TrackData();

    /// <summary>
    /// 设置赛道数据
    /// </summary>
    public void SetTrackData()
    {
        // A repeated trackId makes Dictionary.Add throw. Without the definitions root the
        // dictionary stays empty and GetTrack returns null for every id.
        m_TrackItemDict = new Dictionary<int, Track>();
        string xmlPath = "Config/Track.xml";
        string text = AssetCache.GetInstance().GetText(xmlPath);
        XmlDocument xmlDoc = XMLManager.Instance.LoadXMLFile(text);
        XmlNode root = xmlDoc.SelectSingleNode("definitions");
        if (root == null)
        {
            Debug.Log("xml root is null");
            return;
        }

        XmlNodeList nodeList = root.ChildNodes;

        foreach (XmlNode xmlNode in nodeList)
        {
            Track newTrack = new Track();
            newTrack.Init(xmlNode);
            m_TrackItemDict.Add(newTrack.trackId, newTrack);
        }
    }

    /// <summary>
    /// 通过赛道Id获取赛道
    /// </summary>
    /// <param name="pTrackId"></param>
    /// <returns></returns>
    public Track GetTrack(int pTrackId)
    {
        Track track = null;
        // An unknown id is logged and null returned instead of throwing.
        if (!m_TrackItemDict.TryGetValue(pTrackId, out track))
            Debug.LogError("can not find track of " + pTrackId);
        return track;
    }

    #region private/protected member
    private Dictionary<int, Track> m_TrackItemDict;
    #endregion
}
