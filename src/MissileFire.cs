using UnityEngine;

/// <summary>
/// 比赛飞弹: the player's missile strikes the leading race rival, a rival's missile strikes the
/// player (a shield blocks it); the one struck loses speed and the HUD tells the outcome.
/// </summary>
public class MissileFire
{
    public static readonly MissileFire Instance = new MissileFire();

    public void FireMissile(FireCar pFireCar)
    {
        PlayerObject tPlayer = PlayerManager.GetPlayer();
        if (tPlayer == null)
        {
            return;
        }
        if (pFireCar == FireCar.Player)
        {
            NPCObject tTarget = NPCManager.GetFirstNPCActor();
            if (tTarget == null || tTarget.NpcModel == null)
            {
                return;
            }
            tTarget.ReduceCurSpeed(Config.HitDropSpeed);
            HUDRoot.Instance.Play(RaceMissileType.Hit, tTarget.NpcModel.transform);
        }
        else if (BuffManager.Instnace.isShield)
        {
            HUDRoot.Instance.Play(RaceMissileType.Block, tPlayer.MeshModel.transform);
        }
        else
        {
            tPlayer.ReduceCurSpeed(Config.HitDropSpeed);
            HUDRoot.Instance.Play(RaceMissileType.Weak, tPlayer.MeshModel.transform);
        }
    }
}
