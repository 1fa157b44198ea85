/// <summary>
/// Starts the managers once the data files are in AssetCache and Config.Init has run (called from
/// Main.StartGame). UIManager is not in the list: Main.Start has already set it up, and a second
/// Init would drop the screens loaded since.
/// </summary>
public class Manager
{
    public static void Init()
    {
        // Every table is parsed now, from the texts MainAsset put into AssetCache.
        CsvManager.Instance.LoadAllCsvFile();
        // A new WeaponSaveData is filled from the weapon specs.
        WeaponManager.Instance.Init();
        // Then the saves, which almost every Init below reads.
        Save.Instance.Init();
        // UIBase.OnShow hooks button sounds through it, so it must run before the next screen shows.
        UIseLoader.LoadBeforeUILoads();
        PayData.Instance.Init();
        ChannelMgr.Instance.Init();
        CarSpeedChange.Instance.Init();
        AudioManager.Instance.Init();
        TimeManager.Instance.Init();
        SceneManager.Instance.Init();
        SceneLoad.Instance.Init();
        SectionMgr.Instance.Init();
        ItemManager.Instance.Init();
        UnlockManager.instance.Init();
        // ChapterManager asks GKManager which levels have been passed.
        GKManager.Instance.Init();
        ChapterManager.Instance.Init();
        StoryManager.Instance.Init();
        GiftBagPopManager.Instance.Init();
        TaskMgr.Instance.Init();
        CGManager.Instance.Init();
        DialogueManager.Instance.Init();
        NPCManager.Instance.Init();
        NPCBirthMgr.Instance.Init();
        MonsterMgr.Instance.Init();
        WaveMgr.Instance.Init();
        PropBirthMgr.Instance.Initialize();
        CamerFollow.Init();
        Main.FinishManagerInit();
        // The announcement, once its screen is known: the saved copy now, the server's when it answers.
        BulletinLoader.Instance.Begin();
    }

    /// <summary>
    /// Called by Main.OnApplicationQuit after Save.SaveData. The managers hold nothing else that
    /// must be written or closed, so there is nothing left to do here.
    /// </summary>
    public static void OnApplicationQuit()
    {
    }
}
