/*
 * Pre-race loading screen for a stage: OnShow fills stage number, race type, base goal and the
 * three cup goals, then waits for the loading bar to finish. After that a touch prompt appears and
 * the race starts on a mouse press or once autoPlayTime seconds pass.
 */
using System;
using UnityEngine;

[Serializable]
public class Cup {
    public GKRewardLevel cup;
    public CupStatus status;
    private UILabel lbDes;
    public void Set(string goal) {
        if (lbDes == null) {
            // The label lookup and cup star level are set only on the first call.
            lbDes = status.transform.FindChildWidget<UILabel>("Goal");
            status.starLevel = (int)cup;
        }
        this.lbDes.text = goal;
    }
}

public class UILoadingGK : UIBarLoading {
    public GameObject touchPlay;
    public Cup[] cups;
    public UILabel lbRace;
    public UILabel lbSeq;
    public UILabel lbBaseGoal;
    public float waitTime = 1f;
    public float autoPlayTime = 3f;
    float t;
    private bool isEnable;

    public override void OnShow() {
        base.OnShow();
        LevelNeed nd = RaceLevel.Need;
        GKObject gk = nd.gk;
        int backupLv = nd.lvSeq;
        // In chapter 1 the shown stage number is two lower, floored at 0 (stage 5 shows 03, stage
        // 2 shows 00); the need's own stage number is put back once shown.
        if (nd.chapterSeq == 1) {
            if (nd.lvSeq <= 2) {
                nd.lvSeq = 0; }
            else nd.lvSeq -= 2;
        }
        this.lbSeq.text = string.Format("{0:D2}", nd.lvSeq);
        nd.lvSeq = backupLv;
        this.lbRace.text = GKDispose.GetGKTypeName(gk.gkType);
        this.lbBaseGoal.text = string.Format("本关目标:{0}", gk.GetGKDescribe());
        // Cups are expected in gold, silver, copper order.
        cups[0].Set(gk.condition.goldDescribe);
        cups[1].Set(gk.condition.silverDescribe);
        cups[2].Set(gk.condition.copperDescribe);
        // Input stays ignored until the bar finishes.
        isEnable = false;
        touchPlay.SetActive(false);
        bar.finished += OnTouchToPlay;
    }

    protected override void OnEnable() {
        base.OnEnable();
    }

    void OnTouchToPlay() {
        touchPlay.SetActive(true);
        isEnable = true;
        // Deadline for the automatic start, e.g. finishing at 10 s with autoPlayTime 3 starts the
        // race at 13 s.
        t = Time.time + autoPlayTime;
    }

    void Update() {
        if (isEnable) {
            if (Input.GetMouseButtonDown(0)) {
                Enter();
            }
            if (Time.time > t) {
                Enter();
            }
        }
    }

    void Enter() {
        Hide();
        EventManager.TriggerEvent(EventKey.PlayNowInGK, false);
    }
}
