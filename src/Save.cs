/*
 * Persists save-data objects in PlayerPrefs as JSON keyed by class name. Init checks a version
 * number, then loads every save type through GetObject, falling back to a fresh initialised
 * instance when nothing is stored, and makes sure a local player id exists. SaveData writes every
 * object back through SaveTo, Base64-encoding JSON that holds non-ASCII characters, and flushes
 * PlayerPrefs. ClearData wipes PlayerPrefs and blocks all later saves on this instance.
 */
using System.Collections.Generic;
using UnityEngine;

public class SaveTest : SaveBase
{
    public int Count;
    public string Name;
    public float Progrees;

    public List<string> DesList;
    public Dictionary<string, string> DesDict;
}
public class SaveBase
{
    /// <summary>
    /// GetObject calls this only on a freshly made object when no saved value exists, never on one
    /// loaded from JSON.
    /// </summary>
    public virtual void Init()
    {
    }
}

public class Save : ManagerBase
{
    public static readonly Save Instance = new Save();

    private bool m_InClearData;

    public static void SaveData()
    {
        Instance.DoSave();
    }


    public static void ClearData()
    {

        // The flag is never cleared here, so every later SaveData call on this instance returns
        // without writing.
        Instance.m_InClearData = true;
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
        // File.Delete does not throw when the file is missing.
        System.IO.File.Delete(Application.persistentDataPath + "/GongGao.xml");

    }
    private SaveTest m_SaveTest;

    public static SaveTest GetSaveTest()
    {
        return Instance.m_SaveTest;
    }

    private PackData m_PackData;
    public static PackData GetPackData()
    {
        return Instance.m_PackData;
    }

    private GKData m_GKData;
    public static GKData GetGKData()
    {
        return Instance.m_GKData;
    }

    private CarSave m_CarData;

    public static CarSave GetCarData()
    {
        return Instance.m_CarData;
    }

    private GirlSave m_girlData;

    public static GirlSave GetGirlData()
    {
        return Instance.m_girlData;
    }

    private StoreSave m_storeData;
    public static StoreSave GetStoreData()
    {
        return Instance.m_storeData;
    }

    private LoginSave m_loginData;
    public static LoginSave GetLoginData()
    {
        return Instance.m_loginData;
    }

    private StorySave m_StorySave;
    public static StorySave GetStoryData()
    {
        return Instance.m_StorySave;
    }

    private MapSave m_chapterSave;
    public static MapSave GetMapData()
    {
        return Instance.m_chapterSave;
    }

    private Settings m_Settings;
    public static Settings GetSettingsData()
    {
        return Instance.m_Settings;
    }
    
    private GiftBagData m_GiftBagData;
    public static GiftBagData GetGiftBagData()
    {
        return Instance.m_GiftBagData;
    }

	private WeaponSaveData m_WeaponSaveData;
	public static WeaponSaveData GetWeaponSaveData()
	{
		return Instance.m_WeaponSaveData;
	}

    private LotterySaveData m_LotterySaveData;
    public static LotterySaveData GetLotterySaveData()
    {
        return Instance.m_LotterySaveData;
    }

    private SignRewardData m_SignRewardSaveData;
    public static SignRewardData GetSignRewardSaveData()
    {
        return Instance.m_SignRewardSaveData;
    }

	private PeiJianSave m_peiJianData;
	/// <summary>
	/// 获得配件培训数据
	/// </summary>
	/// <returns>The pei jian data.</returns>
	public static PeiJianSave GetPeiJianData()
	{
		return Instance.m_peiJianData;
	}

    private NetDataSave netDataSave;
    public static NetDataSave GetNetData()
    {
        return Instance.netDataSave;
    }

    private AchieveSaveMgr m_AchieveSave;
    public static AchieveSaveMgr GetAchieveSave()
    {
        return Instance.m_AchieveSave;
    }

    private MissionSaveMgr m_MissionSave;
    public static MissionSaveMgr GetMissionSave()
    {
        return Instance.m_MissionSave;
    }
    private PlayerSave m_playerData;
    public static PlayerSave GetPlayerData()
    {
        return Instance.m_playerData;
    }
    private ContestSave contestSave;
    public static ContestSave GetContestSave()
    {
        return Instance.contestSave;
    }
    private UnlimitRankSave unlimitRankSave;
    public static UnlimitRankSave GetUnlimitRankSave()
    {
        return Instance.unlimitRankSave;
    }
    private RaceEnemySave m_RaceEnemySave;
    public static RaceEnemySave GetRaceEnemySave()
    {
        return Instance.m_RaceEnemySave;
    }
    private UnlimitEnemySave m_UnlimitEnemySave;
    public static UnlimitEnemySave GetUnlimitEnemySave()
    {
        return Instance.m_UnlimitEnemySave;
    }
    public static void InitNetDataBeforeStartGame()
    {
        // NetDataSave is loaded early here so that Init keeps this object instead of loading it
        // again.
        Instance.netDataSave = Instance.GetObject<NetDataSave>(new NetDataSave());
    }

    private int m_SaveVersions = 3;
    public override void Init()
    {
        base.Init();
        // GetInt returns 0 for a missing key, so a first run also differs from m_SaveVersions and
        // clears PlayerPrefs before storing the current version. Raising m_SaveVersions wipes all
        // existing saves on the next launch.
        int _SaveVersions = PlayerPrefs.GetInt("SaveVersion");
        if (_SaveVersions != m_SaveVersions)
        {
            PlayerPrefs.DeleteAll();
            PlayerPrefs.SetInt("SaveVersion", m_SaveVersions);
        }

        // Each type is read from the key equal to its type name; the object passed in must be of
        // type T, or the cast in GetObject throws when the key is empty.
        m_SaveTest = GetObject<SaveTest>(new SaveTest());
        
        m_PackData = GetObject<PackData>(new PackData());
        m_GKData = GetObject<GKData>(new GKData());
		m_WeaponSaveData = GetObject<WeaponSaveData>(new WeaponSaveData());


        m_CarData = GetObject<CarSave>(new CarSave());

        m_girlData=GetObject<GirlSave>(new GirlSave());

        m_storeData = GetObject<StoreSave>(new StoreSave());

        m_loginData = GetObject<LoginSave>(new LoginSave());
        m_StorySave = GetObject<StorySave>(new StorySave());
        m_chapterSave = GetObject<MapSave>(new MapSave());
        m_Settings = GetObject<Settings>(new Settings());
        m_GiftBagData = GetObject<GiftBagData>(new GiftBagData());
        m_peiJianData = GetObject<PeiJianSave>(new PeiJianSave());
        // This is skipped when InitNetDataBeforeStartGame has already loaded the object.
        if (netDataSave == null)
        {
            netDataSave = GetObject<NetDataSave>(new NetDataSave());
        }
       
        m_LotterySaveData = GetObject<LotterySaveData>(new LotterySaveData());

        m_SignRewardSaveData = GetObject<SignRewardData>(new SignRewardData());
        m_AchieveSave = GetObject<AchieveSaveMgr>(new AchieveSaveMgr());
        m_MissionSave = GetObject<MissionSaveMgr>(new MissionSaveMgr());
        contestSave = GetObject<ContestSave>(new ContestSave());
        unlimitRankSave = GetObject<UnlimitRankSave>(new UnlimitRankSave());
        m_playerData = GetObject<PlayerSave>(new PlayerSave());
        m_RaceEnemySave = GetObject<RaceEnemySave>(new RaceEnemySave());
        m_UnlimitEnemySave = GetObject<UnlimitEnemySave>(new UnlimitEnemySave());

        // With no stored id, the current time in milliseconds since the Unix epoch becomes the
        // local id; it is set only on the in-memory NetDataSave and is persisted by the next
        // DoSave.
        long _num = GetNetData().GetMyId(); //获取本地存储的ID
        if (_num <= 0)//本地无账户
        {
            var _date = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
            System.TimeSpan _ts = System.DateTime.UtcNow - _date;
            System.DateTime _d = System.DateTime.Now;
            _num = (long)_ts.TotalMilliseconds;
            GetNetData().SetMyId(_num);
        }
    }

    private void DoSave()
    {
        if (m_InClearData)
        {
            return;
        }
        // SaveTo skips null entries; PlayerPrefs.Save at the end flushes all keys written here.
        SaveTo(m_SaveTest);
        SaveTo(m_PackData);
        SaveTo(m_GKData);
		SaveTo(m_CarData);
		SaveTo(m_girlData);
		SaveTo(m_StorySave);
        SaveTo(m_loginData);
        SaveTo(m_chapterSave);
        SaveTo(m_storeData);
        SaveTo(m_Settings);
        SaveTo(m_GiftBagData);
		SaveTo(m_peiJianData);
        SaveTo(m_WeaponSaveData);
        SaveTo(m_LotterySaveData);
        SaveTo(m_SignRewardSaveData);
        SaveTo(netDataSave);
        SaveTo(m_AchieveSave);
        SaveTo(m_MissionSave);
        SaveTo(contestSave);
        SaveTo(unlimitRankSave);
        SaveTo(m_playerData);
        SaveTo(m_RaceEnemySave);
        SaveTo(m_UnlimitEnemySave);
        PlayerPrefs.Save();
    }


    public T GetObject<T>(SaveBase pNewObject) where T : SaveBase
    {
        string _key = typeof(T).Name;
        string _jsonStr = PlayerPrefs.GetString(typeof(T).Name);
        // An absent or empty value means nothing was saved, so the fresh object is initialised and
        // returned instead of being deserialised.
        if (string.IsNullOrEmpty(_jsonStr))
        {
            pNewObject.Init();
            return (T)pNewObject;
        }

        if (_key.Contains("CarSave"))
        {
            Debug.Log("_jsonStr1 " + _jsonStr);
        }

        // Values that SaveTo Base64-encoded are decoded before JSON parsing; the CarSave checks
        // only log the value.
        if (NoticeGlobal.IsBase64Formatted(_jsonStr))
        {
            _jsonStr = NoticeGlobal.DecodeBase64(_jsonStr);

            if (_key.Contains("CarSave"))
            {
                Debug.Log("CarSave IsBase64Formatted");
            }
        }



        if (_key.Contains("CarSave"))
        {
            Debug.Log("_jsonStr2 " + _jsonStr);
        }

        return JsonManager.StringToObject<T>(_jsonStr);
    }

    /// <summary>
    /// 以后调存档数据接口
    /// </summary>
    /// <param name="pSaveData">储存数据</param>
    private void SaveTo(object pSaveData)
    {
        if (pSaveData == null)
            return;

        // The key comes from ToString, while GetObject reads typeof(T).Name; the two agree only
        // while ToString returns the bare class name, as object.ToString does for a non-overriding
        // type in the global namespace.
        string _key = pSaveData.ToString();
        string _saveValue = JsonManager.ObjectToString(pSaveData);

        // JSON containing any character at or above code 128, such as Chinese text, is
        // Base64-encoded; pure ASCII JSON is stored as it is.
        if (IsChina(_saveValue))
        {
            _saveValue = NoticeGlobal.EncodeBase64(_saveValue);
        }

        if (_key == "CarSave")
        {
            Debug.Log("CarSave SaveTo" + _saveValue);
        }

        if (_key == "NetDataSave")
        {
            // NetDataSave is written under a second key as well as under its own.
            PlayerPrefs.SetString("WWWQQQQ", _saveValue);
            Debug.Log("NetDataSave save len=" + _saveValue.Length);
        }

        PlayerPrefs.SetString(_key, _saveValue);
    }


    private bool IsChina(string CString)
    {
        bool _bCh = false;
        // This returns true at the first character whose code is 128 or more, and false for an
        // empty string or all-ASCII text.
        for (int i = 0; i < CString.Length; i++)
        {
            if (System.Convert.ToInt32(System.Convert.ToChar(CString.Substring(i, 1))) < System.Convert.ToInt32(System.Convert.ToChar(128)))
            {
                _bCh = false;
            }
            else
            {
                _bCh = true;
                Debug.Log("存在中文字符串");
                break;
            }
        }
        return _bCh;
    }

}
