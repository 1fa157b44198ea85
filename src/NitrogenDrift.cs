/*
 * Adds nitrous while the player drifts: every TaktTime seconds, once the drift length has grown by
 * at least Distance since the last award, it adds danqifill/10.
 */
using UnityEngine;
using System.Collections;


/// <summary>
/// 漂移 行为类
/// </summary>
public class NitrogenDrift : NitrogenBehaviour
{
    public override void Init()
    {
        Distance = 1f;

        TaktTime = 0.04f;
    }

    public override void Execute()
    {
        CurPosition = PlayerDrift.GetCurLen();

        base.Execute();
    }

    public override void Stop()
    {
        base.Stop();
    }

    public override IEnumerator Upgrade()
    {
        // Example: with Distance 1 and CurPosition 3, a drift length of 4.2 awards and moves
        // CurPosition to 4.2, while 3.5 awards nothing.
        if (PlayerManager.GetPlayer() != null && PlayerManager.GetPlayer().InDrift() && PlayerDrift.GetCurLen() - CurPosition >= Distance)
        {
            CurPosition = PlayerDrift.GetCurLen();

            NitrogenMgr.Instance.AddNitrous(PlayerInfo.carProperty.danqifill / 10f); //根据漂移而增加的氮气
        }

        yield return new WaitForSeconds(TaktTime);

        // Calling base rather than this skips the override, which would reset CurPosition.
        base.Execute();
    }
}
