/*
 * Endless-mode game logic that treats the HP bar as a fuel gauge. The constructor loads the fuel
 * bar, sets its burn rate lowered by the car's oilsave, and registers for special-section and
 * gas-station events; OnDisable stops burning, destroys the created objects and removes those
 * handlers. Play starts scoring and burning. Score updates from UnlimitScore feed the
 * ScoreGoalLayout and pause while a special section shows the feat board. When the bar empties,
 * burning pauses and a die item is offered unless a die sprint is active.
 */
using UnityEngine;
using System.Collections;
using System;

public class UnlimitGame : Game
{
    LifeBar bar;
    public OilBar oilBar;
    public ScoreGoalLayout scoreGoal;

    GameObject featBoard;
    UnlimitProgress progress;
    OilPick opAnim;
    public int burnUp = 10;
    public UnlimitGame(UIGame game)
        : base(game)
    {
        progress = game.progress as UnlimitProgress;
        game.hpManager.Load("RanYou");
        bar = game.hpManager.bar;
        var data = PlayerInfo.carProperty;
        int oil = data.oil;
        burnUp = Config.OilBurnUp;
        // For example, OilBurnUp 10 and oilsave 0.2 give 8. The constructor stores this as the
        // per-tick amount as is, while the BurnAmount setter divides by burnFactor.
        float burn = burnUp * (1f - data.oilsave);
        oilBar = new OilBar(bar, oil, burn);
        scoreGoal = game.goal as ScoreGoalLayout;
        EventManager.RegisterEvent(EventKey.Special, EnterSpecial, false);
        EventManager.RegisterEvent(EventKey.GasStationPoint, SetGasStation, true);
    }
    void SetGasStation(object[] args)
    {
        // args[0] is the gas section and args[1] the next one. The gas section sets the progress
        // marker and burn rate, and the next one adds its RewardCoin to the extra coins; null
        // casts are skipped.
        Endless gas = args[0] as Endless;
        Endless next = args[1] as Endless;
        if (gas != null)
        {
            if (progress != null)
            {
                progress.SetGasStation(gas.GasStation);
            }
            oilBar.BurnAmount = gas.ReduceGasSpeed;
        }
        if (next != null)
        {
            UnlimitScore.instance.extraCoins += next.RewardCoin;
        }
    }
    void EnterSpecial(object[] args)
    {
        // args[1] is the on/off flag; the feat board is loaded once and then reused.
        bool enable = (bool)args[1];
        if (featBoard == null)
        {
            var res = Resources.Load("UINew/FeatBoard", typeof(GameObject));
            featBoard = NGUITools.AddChild(game.featBoardAnchor, res as GameObject);
        }
        featBoard.SetActive(enable);
        // Score updates stop while the feat board shows and resume when it hides.
        EnableUpdateScore(!enable);
    }
    public override void OnEnable()
    {
        base.OnEnable();
        bar.died += GameOver;

        // A GasStationFX instance is created on each enable and hidden until PlayPickAnim. Its oil
        // part is reparented under the game root and flies from Mission/OilStart to OilEnd.
        var pick = Resources.Load("UI/Fx/GasStationFX") as GameObject;
        var root = game.transform;
        var end = root.FindChild("Mission/OilStart");
        var op = UnityEngine.Object.Instantiate(pick) as GameObject;
        op.SetActive(false);
        opAnim = op.GetComponent<OilPick>();
        Transform oil = opAnim.oil.cachedTransform;
        oil.parent = root;
        opAnim.start = end;
        opAnim.target = root.FindChild("OilEnd");
        // When the pickup animation ends, burning resumes unless a special section is still
        // active.
        opAnim.finished += () =>
        {
            if (!SectionMgr.inSpecial)
            {
                oilBar.Pause(false);
            }
        };
    }

    public override void OnDisable()
    {
        base.OnDisable();

        // Stops the burning task before the handlers and created objects are removed.
        oilBar.Destory();
        bar.died -= GameOver;
        UnlimitScore.instance.update -= UpdateScore;
        if (featBoard != null)
        {
            UnityEngine.Object.Destroy(featBoard);
        }
        if (opAnim != null)
        {
            opAnim.Clear();
            UnityEngine.Object.Destroy(opAnim.gameObject);
        }
        EventManager.RemoveEvent(EventKey.Special, EnterSpecial);
        EventManager.RemoveEvent(EventKey.GasStationPoint, SetGasStation);
    }
    private void EnableUpdateScore(bool value)
    {
        if (value)
        {
            UnlimitScore.instance.update += UpdateScore;
        }
        else
        {
            UnlimitScore.instance.update -= UpdateScore;
        }
    }
    void UpdateScore(int data)
    {
        if (scoreGoal != null)
        {
            scoreGoal.RefleshScore(data);
        }
    }
    void GameOver()
    {
        oilBar.Pause(true);

        // With IsDieSprint set, the bar stays paused and no die item is shown.
        if (ItemManager.Instance.IsDieSprint)
            return;

		ItemManager.Instance.ShowDieItem();
    }

    public override void Play()
    {
        UnlimitScore.instance.update += UpdateScore;
        UnlimitScore.instance.Clear();
        oilBar.BeginBurn();
        ItemManager.Instance.EnterUnlimit();
    }

    public void Update()
    {
    }

    public void PlayPickAnim()
    {
        // This does nothing while the mode is disabled, before OnEnable has created opAnim and
        // after OnDisable has destroyed it.
        if (enabled)
        {
            opAnim.Play();
            oilBar.Pause(true);
        }
    }
    /// <summary>
    /// Drives the LifeBar as a fuel gauge, using a coroutine Task that drains it every 1/burnFactor
    /// seconds.
    /// </summary>
    public class OilBar
    {
        LifeBar bar;
        float burnAmount;
        bool isBurning;
        Task task;
        static float burnFactor = 10;
        public OilBar(LifeBar bar, float full, float burnUp)
        {
            this.bar = bar;
            this.bar.Begin(full, 1);
            burnAmount = burnUp;
            isBurning = true;
        }
        public float BurnAmount
        {
            set
            {
                // Negative values clamp to 0. The value is the drain per second spread over
                // burnFactor ticks, so 20 becomes 2 per 0.1-second tick.
                if (value <= 0)
                {
                    value = 0;
                }
                burnAmount = value / burnFactor;
            }
        }
        public void BeginBurn()
        {
            // Stopping any earlier task first keeps only one burning loop running.
            Destory();
            isBurning = true;
            task = new Task(OnBurning(), true);
        }
        public void Destory()
        {
            if (task != null)
            {
                isBurning = false;
                // isBurning stays false until BeginBurn sets it again.
                task.Stop();
            }
        }
        public void Pause(bool value)
        {
            // Before BeginBurn there is no task, so pausing does nothing.
            if (task == null)
            {
                return;
            }
            if (value)
            {
                task.Pause();
            }
            else
            {
                task.Unpause();
            }
        }
        public void Refuel(int amount)
        {
            bar.TakeDamage(amount);
        }

        IEnumerator OnBurning()
        {
            while (isBurning)
            {
                // Waits 0.1 s, then drains burnAmount; after isBurning goes false, the loop exits
                // when it next resumes.
                yield return new WaitForSeconds(1 / burnFactor);
                bar.TakeDamage(burnAmount);
            }
        }
    }
}
