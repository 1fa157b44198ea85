/*
 * Game mode that, only for WeedOut stages, adds a full-screen status panel and starts its
 * countdown when a StartWeedOut event arrives, then reports the end to GKManager. Disabling
 * destroys the panel and unregisters the event.
 */
using UnityEngine;

public class NormalGame : Game
{
    public NormalGame(UIGame game) : base(game)
    {
    }

    public override void OnEnable()
    {
        base.OnEnable();
        GKObject gkobj = RaceLevel.Need.gk;
        bool isWeedOut = gkobj.gkType == GKType.WeedOut;
        if (isWeedOut)
        {
            UnityEngine.Object mission = Resources.Load("UINew/Game/WeedOutStatus", typeof(GameObject));
            GameObject status = NGUITools.AddChild(game.gameObject, mission as GameObject);
            UIWidget sw = status.GetComponent<UIWidget>();
            sw.width = UIGlobal.Width;
            sw.height = UIGlobal.height;
            weedout = status.GetComponent<WeedOutStatus>();
            weedout.cd.finished += EndCD;
            EventManager.RegisterEvent(EventKey.StartWeedOut, OnStartWeedOut);
        }
    }
    WeedOutStatus weedout;

    void OnStartWeedOut(params object[] args)
    {
        // Args are total seconds, extra show seconds and eliminated rank, all boxed ints: total 20
        // and show 3 run a 23-second countdown.
        int total = (int)args[0];
        int show = (int)args[1];
        int rank = (int)args[2];
        BeginCD(total + show);
        // A rank of zero or below only restarts the countdown, with no hint or warning.
        if (rank > 0)
        {
            weedout.UpdateHint(rank);
            string info = string.Format("第{0}名淘汰",rank);
            game.warning.Show(info);
        }
    }

    public void BeginCD(int secs)
    {
        weedout.cd.Play(secs);
    }

    private void EndCD()
    {
        GKManager.EndWeedOutTime();
    }
    
    public override void OnDisable()
    {
        base.OnDisable();
        EventManager.RemoveEvent(EventKey.StartWeedOut, OnStartWeedOut);
        if (weedout != null)
        {
            MonoBehaviour.Destroy(weedout.gameObject);
        }
    }

}
