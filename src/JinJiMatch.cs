/*
 * Runs the arena matchmaking screen. On enable it shows the player's racer, picks a rival from the
 * saved enemy dictionary, scales the rival's car stats against the player's selected car and gives
 * the rival a score. The pick happens at once, so on success the search ends immediately and the
 * level starts waitDuration seconds later. On failure the search timer runs out and a dialog sends
 * the player back to the arena entry. selfData and rivalData are static so the settlement screen
 * can read both racers after the race.
 */
using UnityEngine;

public class JinJiMatch : UIBase
{
    //进入竞技场的伪关卡ID
    public const int Level = 3002;

    public static JJRacerData selfData;
    public static JJRacerData rivalData;

    public int searchDuration = 3;
    public int waitDuration = 2;

    private string path;

    private int[] girlIDs;

    public JJRacer self;
    public JJRacer rival;

    public GameObject searching;
    public GameObject rivaling;

    private bool isSuccess;
    private vp_Timer.Handle searchTimer;

    public override void OnLoad()
    {
        base.OnLoad();
        searchTimer = new vp_Timer.Handle();
        selfData = new JJRacerData();
        rivalData = new JJRacerData();
        LoadGirls();
    }

    private void LoadGirls()
    {
        var dic = CsvTable<TechGirl>.GetTable();
        if (girlIDs == null)
        {
            girlIDs = new int[dic.Count];
            var kp = dic.GetEnumerator();
            int i = 0;
            while (kp.MoveNext())
            {
                girlIDs[i] = kp.Current.Key;
                i = i + 1;
            }
        }
    }

    private void OnPlayGame()
    {
        //开始游戏
        UIChange.instance.HidePeek();
        UIGlobal.EnterGK(Level);
    }

    private void OnEnable()
    {
        //显示自己
        ShowSelf();

        //显示搜索
        isSuccess = false;
        // isSuccess is cleared first so that, if GetRaceEnemy finds no rival, the timer's later
        // call to OnSearchFinish shows the failure dialog.
        vp_Timer.In(searchDuration, OnSearchFinish, searchTimer);
        OnSearching(true);
        GetRaceEnemy();
    }

    /// <summary>
    /// Tops up the saved enemy dictionary so every RaceEnemyData row has an entry keyed by its id
    /// as a string; entries already present keep their saved values.
    /// </summary>
    public static void InitContestRacer()
    {
        var raceEnemyDic = Save.GetRaceEnemySave().m_RaceEnemyDataDic;
        var csvTable = CsvTable<RaceEnemyData>.GetTable();
        //检验当前对象数量是否对得上RaceEnemy表，如果缺少生成对应对象
        var enumeratorEnemy = csvTable.GetEnumerator();
        while (enumeratorEnemy.MoveNext())
        {
            if (!raceEnemyDic.ContainsKey(enumeratorEnemy.Current.Key.ToString()))
            {
                var newEnemy = new EnemyGetRequest();
                newEnemy.Init(enumeratorEnemy.Current.Value);
                raceEnemyDic.Add(enumeratorEnemy.Current.Key.ToString(), newEnemy);
            }
        }
    }

    private void GetRaceEnemy()
    {
        InitContestRacer();
        var raceEnemyDic = Save.GetRaceEnemySave().m_RaceEnemyDataDic;
        var contestSave = Save.GetContestSave();
        var carsave = Save.GetCarData();
        int curCarId = carsave.FindOwn(carsave.selected).id;
        int curCarLv = carsave.FindOwn(carsave.selected).lv;
        CarEnhanceProperty curCarProp = CarGlobal.LoadEnhance(curCarId, curCarLv);
        int idRandom = 0;
        // A score of at least 1900 with ms of at least 300 draws ids 1 to 19, because the integer
        // Random.Range excludes its maximum. Otherwise ids run from 31 to Count - 2, for example
        // 31 to 48 when the dictionary holds 50 entries.
        if (contestSave.myContestRankInfo.score >= 1900 && curCarProp.ms >= 300)
        {
            idRandom = Random.Range(1, 20);
        }
        else
        {
            idRandom = Random.Range(31, raceEnemyDic.Count - 1);
        }
        EnemyGetRequest enemy = null;
        //从raceEnemeyDic中获得对手
        if (raceEnemyDic.TryGetValue(idRandom.ToString(), out enemy))
        {
            // The rival's stats track the player's enhanced car. With ms 300, a ContinueWinCount
            // of 5 or more gives 330 and -5 or less gives 210. Otherwise each stat gets its own
            // factor between 0.8 and 1.1, and the casts truncate.
            if (ContestGlobal.Instance.ContinueWinCount >= 5)
            {
                // enemy is the object held in the save dictionary, so these stat changes stay on
                // the saved entry.
                enemy.acc = (int)(curCarProp.acc * 1.1f);
                enemy.ms = (int)(curCarProp.ms * 1.1f);
            }
            else if (ContestGlobal.Instance.ContinueWinCount <= -5)
            {
                enemy.ms = (int)(curCarProp.ms * 0.7f);
                enemy.acc = (int)(curCarProp.acc * 0.7f);
            }
            else
            {
                enemy.ms = (int)(curCarProp.ms * Random.Range(0.8f, 1.1f));
                enemy.acc = (int)(curCarProp.acc * Random.Range(0.8f, 1.1f));
            }


            // The score band follows the id: above 20 gives -100 to 1799, 11 to 19 gives 1800 to
            // 1899, and 10 or below gives 1900 to 2099; 20 itself is in neither draw range.
            if (idRandom > 20)
            {
                enemy.score = Random.Range(-100, 1800);
            }
            else if (idRandom < 20 && idRandom > 10)
            {
                enemy.score = Random.Range(1800, 1900);
            }
            else if (idRandom <= 10)
            {
                enemy.score = Random.Range(1900, 2100);
            }

            ContestGlobal.Instance.contestEnemy = enemy;
            // The rival's car id is taken from NPCActor.actorCarId after ResetActor, so the reset
            // comes first.
            NPCActor.ResetActor();
            int girlId = girlIDs[Random.Range(0, girlIDs.Length)];
            Load(rivalData, NPCActor.actorCarId, girlId, enemy.racerName);
            ContestGlobal.Instance.enemyContestScore = enemy.score;
            isSuccess = true;
            OnSearchFinish();
        }
        else
        {
            Debug.Log("竞技获取对手失败");
            isSuccess = false;
        }


    }

    private void GetEnemyCallBack(httpReponceCode code, string obj)
    {
        if (code == httpReponceCode.success)
        {
            //解析数据
            Message<EnemyGetRequest> msg = JsonManager.StringToObject<Message<EnemyGetRequest>>(obj);
            if (msg != null)
            {
                ContestGlobal.Instance.contestEnemy = msg.data;

                Debug.Log("竞技获取对手成功");
                NPCActor.ResetActor();
                int girlId = girlIDs[Random.Range(0, girlIDs.Length)];
                Load(rivalData, NPCActor.actorCarId, girlId);
                ContestGlobal.Instance.enemyContestScore = msg.data.score;
                isSuccess = true;
                OnSearchFinish();
            }
        }
        else
        {
            Debug.Log("竞技获取对手失败");
            isSuccess = false;
        }
    }

    void BackToEntry()
    {
        UIChange.instance.JumpTo("JinJi");
    }

    void ShowSelf()
    {
        int car = Save.GetCarData().selected;
        int girl = Save.GetGirlData().selected;
        var save = Save.GetPlayerData();
        string name = save.name;
        Load(selfData, car, girl, name);
        self.Load(selfData);
    }

    /// <summary>
    /// Fills a racer record. An empty name is replaced by the first of six generated names, the car
    /// image and grade come from the car id, and useGirl defaults to -1.
    /// </summary>
    public void Load(JJRacerData data, int useCar, int useGirl=-1, string name = "")
    {
        if (string.IsNullOrEmpty(name))
        {
            var names = NameGenerator.NameHelper.GetNames(null, 6);
            name = names[0];
        }
        data.name = name;
        data.carImgName = CarGlobal.imgSearch.Get(useCar);
        // An unknown car id is logged and replaced by car 1, and NPCActor.actorCarId is also set
        // to 1 whichever racer is being loaded.
        if (data.carImgName == null)
        {
            Debug.LogError("CarId错误:" + useCar);
            useCar = 1;
            NPCActor.actorCarId = 1;
        }
        int lv = CsvTable<Car>.GetRow(useCar).Level;
        data.carJieJiName = CarGlobal.levels[lv];
        data.girlID = useGirl;
    }

    void OnSearching(bool value)
    {
        searching.SetActive(value);
        rivaling.SetActive(!value);
    }

    void OnSearchFinish()
    {
        // Cancelling keeps the search timer from calling this method a second time after a
        // successful search.
        if (searchTimer != null)
        { searchTimer.Cancel();}
        OnSearching(false);
        rival.Load(rivalData);
        if (isSuccess)
        {
            vp_Timer.In(waitDuration, OnPlayGame);
            ContestGlobal.Instance.MinusSpend(0.5f);
        }
        else
        {
            UIManager.GetUI<UIDialog>(true).Show("确定", "", "获取对手失败,请检查网络", BackToEntry);
        }
    }
}
