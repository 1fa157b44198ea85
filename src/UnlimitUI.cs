/// <summary>
/// Entry screen for the endless race. It loads the prop window with the configured endless props,
/// and on each enable refreshes that window, makes sure the saved enemy requests cover every row of
/// the UnlimitEnemyData table, and enters the tutorial, which it leaves on disable. OnPlay loads
/// race level 3001, sets the game type to Infinite and changes to the Ready screen. UnlimitEnhance
/// records, for each configured prop, whether the pack auto-used it.
/// </summary>
public class UIUnlimit : UIBase
{
    const int Level = 3001;	
    public PropWindow propW;
    public InviteBillboard board;
    public UnlimitEnhance status;

    bool isCached;
    PackData pack;

    public override void OnLoad()
    {
        base.OnLoad();
        propW.Load(Config.UnlimitProps);
    }

    public override void OnShow()
    {
        base.OnShow();
    }

    public void OnPlay()
    {
        UIChange.instance.HidePeek();

        RaceLevel.Need.Load(Level);
        UIGame.gt = GameType.Infinite;
        UIChange.instance.ChangeTo("Ready");
    }

    void OnEnable()
    {
        propW.Reflesh();
        GetUnlimitEnemy();
        Tutorial.instance.Enter(this);
    }
    void OnDisable()
    {
        Tutorial.instance.Leave(this);
    }

    public static void InitUnlimitRacer()
    {
        var enemyRequestDic = Save.GetUnlimitEnemySave().m_UnlimitEnemyDataDic;
        var raceConfigData = CsvTable<UnlimitEnemyData>.GetTable();
        foreach (var kvp in raceConfigData)
        {
            // Save keys are the table keys as strings; existing entries stay as they are, so
            // repeated calls only add missing ones.
            string key = kvp.Key.ToString();
            if (!enemyRequestDic.ContainsKey(key))
            {
                var request = new EnemyGetRequest();
                request.Init(kvp.Value);
                enemyRequestDic.Add(key, request);
            }
        }
    }

    void GetUnlimitEnemy()
    {
        InitUnlimitRacer();
    }
}

public class UnlimitEnhance
{
   public  System.Collections.Generic.Dictionary<int, bool> buffProps;
   public UnlimitEnhance()
    {
        if (buffProps == null)
        {
            buffProps = new System.Collections.Generic.Dictionary<int, bool>();
            foreach (var prop in Config.UnlimitProps)
            {
                // Add throws if Config.UnlimitProps lists a prop twice.
                buffProps.Add(prop, false);
            }
        }
    }

    public void AutoUse()
    {
        PackData pack = Save.GetPackData();
        foreach (var prop in Config.UnlimitProps)
        {
            buffProps[prop]=pack.AutoUse(prop);
        }
    }

}
