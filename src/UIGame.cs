using UnityEngine;

public class UIGame : UIBase
{
    public static GameType gt = GameType.Normal;

    const float Invilid = 0;
    UILabel speed;
    public GameObject btnAspect;
    AspectChange aChange;
   
    public RaceTongJi tongJi;

    public GameLayout layout; 
     [HideInInspector]
    public RaceGoalBase goal;
    [HideInInspector]
    public RaceProgressBase progress;
    public RaceGap gap;

    public OvertakeHint otHint;
    public UIChasingTarget m_UIChasingTarget;

    public HPBarManager hpManager;

    public OperateManager operateM;

    public GameObject featBoardAnchor;

    public AnchorPrefabLoader techEffectLoader;
    TechPresent techEffect;

    public bool isInTutorial { get; private set; }

    Game game;
    public LifeBar bossHP;
    bool isBossVisible;

    public RaceWarning warning;

    public DriftStatus driftStatus;    

    public float damage
    {
        set
        {
            if (hpManager != null)
            {              
                    hpManager.bar.TakeDamage(value);               
               
            }
        }
    }

    float raceTime;
    public float past { get { return raceTime; } }

    public override void OnLoad()
    {
        base.OnLoad(); 
        aChange = new AspectChange(btnAspect, "ShiJiaoA", "ShiJiaoB");
        otHint.OnLoad();
        Tutorial.cold += (string ui,bool value) =>
        {
            if (ui == "UIGame")
                isInTutorial = value;
        };
        UnlimitScore.instance.LoadScoreRule();
        driftStatus.Start();
        EventManager.RegisterEvent(EventKey.ShowDriftStatus, ShowDriftMsg);
        m_UIChasingTarget.gameObject.SetActive(false);
    }

    void ShowDriftMsg(params object[] args)
    {
        bool show = (bool)args[0];
        if (show)
            driftStatus.OnEnable();
        else
            driftStatus.OnDisable();
    }

    void TimeOver()
    {
        EventManager.TriggerEvent(EventKey.TimeOver, false);
    }

    public void Pause(bool value)
    {
        operateM.op.tech.Pause(value);
        BuffHintPresent.instance.isPause = value;
        goal.timing.Pause(value);
        if (value)
        {
            if (!SectionMgr.inSpecial)
            {
                PauseOil(true);
            }else
            {
                PauseOil(false);
            }

           
        }
    }

    #region Game Option
    public void Ready()
    {
        Show();
        ////设置为不透明度为0显示
        GetComponent<UIPanel>().alpha = 0;
    }

    public void RaceNow()
    {
        GetComponent<UIPanel>().alpha = 1;

        isInTutorial = false;
        Tutorial.instance.Enter(this);

        goal.Begin();
        EventManager.TriggerEvent(EventKey.BeginRace, false);

        if (techEffect != null)        
            operateM.techBtn.onClick.Add(new EventDelegate(techEffect.Play));
        
        game.Play();
    }

    public override void OnShow()
    {
        base.OnShow();
        tongJi.Clear();
        GKObject gk = RaceLevel.Need.gk;
        if (layout.Load(gt.ToString()))
        {
            goal = layout.goal;
            if (goal != null)
            {
                goal.timing.over = TimeOver;
            }

            progress = layout.progress;
        }

        string progressTitle = GKDispose.GetProgressTitle(gk.gkType);
        goal.OnLoad(progressTitle, gk);

        switch (gt)
        {
            case GameType.Infinite:              
                game = new UnlimitGame(this);
                UIManager.GetUI<PauseMenu>().btnRestart.isEnabled = false;
                break;
            case GameType.JinJi:
                game = new Game(this);
                UIManager.GetUI<PauseMenu>().btnRestart.isEnabled = false;
                break;
            case GameType.Normal:
                UIManager.GetUI<PauseMenu>().DisableQuit(false);
                game = new NormalGame(this);
                if (RaceLevel.Need.isBattle)
                {                  
                        hpManager.Load("HP");
                        hpManager.bar.Begin(PlayerInfo.hp, 1);                                       
                }                
                break;
        }

        if (gk.gkType == GKType.Qualifying)
        {
            gap.Begin(progress as RaceProgress, goal);
        }
           
        
        progress.OnLoad(gk.sceneEnd, gk.checkPoints);

        int girlID = Save.GetGirlData().selected;
        bool isEquip = girlID > 0;

        if (isEquip)
        {
            int[] unabledInGKs = CsvTable<TechGirl>.GetRow(girlID).DisableGKs;
            isEquip &= GirlGlobal.EnableInGK(unabledInGKs);           
        }

        if (isEquip)
        {
            techEffect = techEffectLoader.Load<TechPresent>();
            techEffect.Load(girlID);
        }      		
    }

    public override void OnHide()
    {
        base.OnHide();
        goal.OnHide();
        otHint.Reset();
    }
    #endregion

    #region OnEnable and OnDisable
    void OnEnable()
    {
        operateM.Load(OperateType.Button);

        game.OnEnable();
        UIGlobal.isInGame = true;
        driftStatus.ResetDriftStatus();
    }
    #endregion

    #region UI
    public void UpdateSpeed(ref int value)
    {       
        tongJi.speed= value;
    }

    public void UpdateCollectedCoins(ref int value)
    {        
        tongJi.coin = value;
    }
    #endregion

    public void ShowPauseMenu()
    {
        if (GKManager.isTheGkInGaming(4011))
            return;

        InfoPopControl.instance.HidePurchaseFail();
        UIGlobal.Hide<UIQuickPayment>();
        UIGlobal.Hide<UISinglePopup>();
        UIManager.GetUI<PauseMenu>().OnPopIn(-100000);
    }

    void OnDisable()
    {
        raceTime = goal.timing.totalTime; 

        if (m_UIChasingTarget != null)
            m_UIChasingTarget.gameObject.SetActive(false);

        game.OnDisable();
        driftStatus.Destroy();
        UIGameControl.instance.readyGo.Stop();
        gap.Clear();
        hpManager.loader.Destroy();        
        layout.loader.Destroy();  
        UIGlobal.Destroy<UIQuickPayment>();
        UIGlobal.Destroy<PauseMenu>();
        UIGlobal.Destroy<UIBulletin>();
        UIGlobal.Destroy<UIRevive>();
        UIGlobal.Destroy<UIRunup>();
        UIGlobal.Destroy<UIRush>();
        
        if (techEffect != null)
        {
            operateM.techBtn.onClick.Remove(new EventDelegate(techEffect.Play));
            techEffect.Disabled();
            GameObject.Destroy(techEffect.gameObject);
        }

        Pause(true);
        Resources.UnloadUnusedAssets();
        UIGlobal.isInGame = false;
    }

    public void Refuel(int amount,bool isPassGasStation = false)
    {
        if (gt == GameType.Infinite)
        {
            
            UnlimitGame ug = game as UnlimitGame;
            if (ug != null)
            {
                ug.oilBar.Refuel(amount);
                    ug.PlayPickAnim();
            }
        }
    }

    public void PauseOil(bool value)
    {
        UnlimitGame ug = game as UnlimitGame;
        if (ug != null)
        {
            ug.oilBar.Pause(value);
        }
    }

    public string GetStopTime()
    {
        Timing time = goal.timing;
        return string.Format("{0}:{1}", time.minLabel.text, time.secLabel.text);
    }
#if UNITY_EDITOR
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            Refuel(1, true);
        }
    }
#endif
}
