/*
 * Resolves a player collision with an NPC. Execute first checks for overtaken NPCs, police that
 * can't be hit, actors and missile-overtake NPCs, in that order, and any of them ends the
 * collision early. It then plays an impact effect and hits the NPC with the player's attack. If
 * that hit does not succeed, the player takes the impact in PlayerHitNpc; a reverse NPC also
 * triggers slow motion, a screen-broken effect and a heavy hit on the NPC.
 */
using UnityEngine;

public class CollideNpc
{
    public CollideNpc()
    { }
    public void Execute(ObjectData pObjectData, GameObject pThisColliderObj)
    {
        NPCObject pNpcObject = NPCManager.GetNpcObject(pObjectData.objectId);

        if (pNpcObject == null)
        {
            return;
        }
        // A head hit is a car collider named BOXHEAD in any letter case. hitHorSpeed is set before
        // the early returns, so it applies even when one of them fires.
        bool isHitByHead = pThisColliderObj != null && "BOXHEAD".Equals(pThisColliderObj.name.ToUpper());
        pNpcObject.hitHorSpeed = isHitByHead ? 0.1f : 1f;

        if (pNpcObject.beOverTake)
        {
            return;
        }
        if (pNpcObject.IsPolice && !pNpcObject.policeCanHit)
        {
            return;
        }

        if (pNpcObject.IsActor)
        {
            pNpcObject.HitNpc(0, true);
            return;
        }

        if (pNpcObject.MissileOverTake)
        {
            OverTakeCar.TryOverTake(pObjectData.objectId);
            return;
        }
        PlayerObject pPlayerObject = PlayerManager.GetPlayer();
        FxLoder pFxLoder = new FxLoder();
        pFxLoder.LoadFx(1002, pPlayerObject.CarBody.transform, 1f, true);
        pFxLoder.SexFxLocalVector3(new Vector3(0f, 0.3f, 1.65f));
        // The bool from HitNpc decides the branch: true lets sprint add a 1000000 hit to a
        // non-actor NPC, and false means the player takes the impact.
        if (pNpcObject.HitNpc(pPlayerObject.GetAtk(), true))
        {
            if (BuffManager.Instnace.IsSprint())
            {
                if (pNpcObject.IsActor)
                {
                    SpNPC pSpNPC = new SpNPC(pNpcObject);
                    OverTakeCar.TryOverTake(pObjectData.objectId);
                }
                else
                {
                    pNpcObject.HitNpc(1000000, true);
                }
            }
        }
        else
        {
            AudioManager.Instance.PlayAudio(Config.SpeedLowAudio, -1);
            AudioManager.Instance.PlayAudio(Config.ImpactAudio, -1);
            if (pNpcObject.IsReverse)
            {
                // Under phantom, the reverse NPC's collider is disabled and the player takes no
                // impact.
                if (BuffManager.Instnace.isPhantom)
                {
                    pNpcObject.Collider.enabled = false;
                    return;
                }
                PlayerHitNpc(isHitByHead, true);
                PlaySlowMotion();
                CameraEffectMgr.Instance.Show(CameraEffect.ScreenBroken);


                pNpcObject.HitNpc(1000000, false, true);
            }
            else
            {
                PlayerHitNpc(isHitByHead,false);
            }
        }
    }
    /// <summary>
    /// 玩家碰撞Npc的响应
    /// </summary>
    /// <param name="pHitByHead">是否用车头撞击</param>
    void PlayerHitNpc(bool pHitByHead, bool turn)
    {
        PlayerObject pPlayerObject = PlayerManager.GetPlayer();
        if (pPlayerObject == null)
        {
            return;
        }
        ToolDispose.Vibrate();
        OverTakeCar.ResetOverTake();
        GKManager.Instance.HitNpc();
        // A side hit passes 0.9 to the player's HitNpc and a head hit passes 0. BinMoveFx is
        // hidden, and OpenBinMoveFx restores it after 0.5.
        if (!pHitByHead)
        {
            pPlayerObject.HitNpc(0.9f);
        }
        else
        {
            pPlayerObject.HitNpc(0);
        }
        PlayerManager.GetPlayer().BinMoveFx.SetActive(false);
        TimeManager.AddTimeBack(OpenBinMoveFx, 0, 0.5f, 1);
        pPlayerObject.playerAnimator.StopFrictionAnim();
        if (turn)
            pPlayerObject.playerAnimator.PlayTurnAnim(null, null);
        else
            pPlayerObject.playerAnimator.PlayHitInNoramlAnim(null, null);
    }

    public void OpenBinMoveFx(object args)
    {
        PlayerObject pPlayerObject = PlayerManager.GetPlayer();
        if (pPlayerObject != null)
        {
            pPlayerObject.BinMoveFx.SetActive(true);
        }
    }

    private bool GetInv(float pInvProb)
    {
        if (pInvProb > 1)
        {
            return true;
        }
        float pRandom = UnityEngine.Random.value;
        if (pRandom < pInvProb)
        {
            return true;
        }
        return false;
    }
    void PlaySlowMotion()
    {
        // The time scale drops to SlowMotion[0], and normal speed returns after SlowMotion[0] ×
        // SlowMotion[1]; for example, 0.2 and 2 schedule the reset at 0.4.
        Time.timeScale = Config.SlowMotion[0];
		var delta = Config.SlowMotion[0] * Config.SlowMotion[1];
        TimeManager.AddTimeBack(PlayNormalMotion, 0, delta, 1, null);

    }

    void PlayNormalMotion(params object[] args)
    {
        // Restores normal time and unregisters itself, so it runs once per slow motion.
        Time.timeScale = 1;
        PlayerObject pPlayer = PlayerManager.GetPlayer();
        TimeManager.RemoveTimeBack(PlayNormalMotion);
    }
}
