/*
 * Handles the player being struck by ammunition. DoAmmunitionEvent finds the AmmunitionInfo on the
 * hit object or one of its parents, recycles ordinary bullets and sets off mines. Unless a shield
 * buff is up, it applies damage, camera shake, hit animation and audio; the hit effect shows for
 * half a second either way. Hurt pauses player shooting and registers Shoot with TimeManager,
 * which resumes shooting and unregisters itself.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class AmmunitionEvent: MonoBehaviour
{
    private AmmunitionInfo m_AmmunitionInfo;
    private FxLoder m_FxLoder;
    private GameObject[] m_GlassObj = new GameObject[2];

    public AmmunitionEvent()
    {
    }

    public void DoAmmunitionEvent(Collision pCollision)
    {
        // Nothing happens during revive, or once the player's HP is zero or below.
        if (!GKManager.InRevive)
        {
            global::PlayerObject player = PlayerManager.GetPlayer();
            if (player.HP > 0)
            {
                this.m_AmmunitionInfo = pCollision.gameObject.GetComponent<AmmunitionInfo>();
                if (this.m_AmmunitionInfo == null)
                {
                    this.m_AmmunitionInfo = pCollision.gameObject.GetComponentInParent<AmmunitionInfo>();
                    if (this.m_AmmunitionInfo == null)
                    {
                        return;
                    }
                }
                // Bullets whose names start with Boss_flame are not recycled, and further down
                // they skip the shake and the hit animation.
                if (this.m_AmmunitionInfo.Type == WeaponType.Bullet)
                    {
                        if (!pCollision.gameObject.name.StartsWith("Boss_flame"))
                        {
                            this.RecyleBullet();
                        }
                    }
                // Only mine ammunition reaches this branch; the mine found among the hit object's
                // parents plays its explosion.
                if ((this.m_AmmunitionInfo.Type != WeaponType.Laser) && (this.m_AmmunitionInfo.Type == WeaponType.Mine))
                {
                    MineBehaviour componentInParent = pCollision.gameObject.GetComponentInParent<MineBehaviour>();
                    if (componentInParent)
                    {
                        componentInParent.PlayExplosion();
                    }
                }
                // Reading the first contact requires the collision to report at least one.
                ContactPoint point = pCollision.contacts[0];
                if (!BuffManager.Instnace.isShield)
                {
                    this.Hurt();
                    if (!pCollision.gameObject.name.StartsWith("Boss_flame"))
                    {
                        this.PlayShake();
                        this.PlayHitAnim();
                    }
                    this.PlayLowHpTip();
                    this.PlayHitAudio();
                }
                this.ShowHitFx(point.point);
                base.StartCoroutine(this.HideHitFx());
            }
        }
    }

    private void Shoot(object args)
    {
        ShootManager.Instance.ContinuePlayerShoot(Save.GetWeaponSaveData().CurrentId);
        TimeManager.RemoveTimeBack(new TimeBackHandle(Shoot));
    }

    private void RecyleBullet()
    {
        global::BulletMove component = this.m_AmmunitionInfo.gameObject.GetComponent<BulletMove>();
        if (component)
        {
            component.RecyleObj();
        }
    }

    private void Hurt()
    {
        global::PlayerObject player = PlayerManager.GetPlayer();
        // Damage is the ammunition damage times WeaponDispose.AttackArg, truncated, minus the
        // player's defense, and raised to at least Config.AttackStd; e.g. 50 × 1.2 = 60, minus
        // defense 15, gives 45, while defense 70 gives -10 and falls back to AttackStd.
        int num = ((int)((this.m_AmmunitionInfo.ammunitionData.Damage * WeaponDispose.AttackArg))) - player.GetDef();
        if (num <= Config.AttackStd)
        {
            num = Config.AttackStd;
        }
        player.HP -= num;
        UIManager.GetUI<UIGame>(true).damage = num;
        // Shooting stops on every hit and is resumed through Shoot only while the player survives.
        ShootManager.Instance.StopPlayerShoot(Save.GetWeaponSaveData().CurrentId);
        if (player.HP > 0)
        {
            TimeManager.AddTimeBack(new TimeBackHandle(Shoot), 0f, 1, 1, new object[0]);
        }
    }

    private void PlayHitAnim()
    {
        Animator componentInChildren = base.GetComponentInChildren<Animator>();
        componentInChildren.SetTrigger("hitInWar");
    }

    private void PlayLowHpTip()
    {
        CameraEffectMgr.Instance.Show(CameraEffect.LessTips);
    }

    private void ShowHitFx(Vector3 point)
    {
        // Stopping coroutines first cancels any pending HideHitFx, so an earlier timer cannot
        // destroy this new effect.
        base.StopAllCoroutines();
        if (this.m_FxLoder == null)
        {
            this.m_FxLoder = new FxLoder();
            this.m_FxLoder.LoadFx(this.m_AmmunitionInfo.ammunitionData.HitFxId, PlayerManager.GetPlayer().GetHitPonit(), true);
            this.m_FxLoder.SetFxVector3(point);
            this.m_FxLoder.SetLocalPoint();
        }
        else
        {
            // An existing effect is destroyed and the loader dropped, and the recursive call then
            // takes the load branch once.
            this.m_FxLoder.DestroyFx();
            this.m_FxLoder = null;
            this.ShowHitFx(point);
        }
    }

    private IEnumerator HideHitFx()
    {
        yield return new WaitForSeconds(0.5f);
        // The loader stays set after destroying, so the next hit goes through the replace branch.
        if (this.m_FxLoder != null)
        {
            this.m_FxLoder.DestroyFx();
        }
        yield break;
    }

    private void PlayHitAudio()
    {
        AudioManager.Instance.PlayAudio(this.m_AmmunitionInfo.ammunitionData.HitAudioId, -1f);
    }

    private void PlayScreenBroken()
    {

    }

    private void LoadGlassModel(Vector3 pos, string _path, int index)
    {
        // Each of the two slots is filled at most once; a later call for a filled slot does
        // nothing.
        if (this.m_GlassObj[index] == null)
        {
            this.m_GlassObj[index] = UnityEngine.Object.Instantiate(Resources.Load(_path)) as GameObject;
            this.m_GlassObj[index].transform.parent = UICamera.mainCamera.transform;
            this.m_GlassObj[index].transform.localPosition = pos;
            this.m_GlassObj[index].transform.localRotation = Quaternion.Euler(Vector3.zero);
            this.m_GlassObj[index].transform.localScale = Vector3.one;
            TimeManager.AddTimeBack(new TimeBackHandle(this.GlassStay), 0f, 0.5f, 1, new object[] { this.m_GlassObj[index] });
        }
    }

    private void GlassStay(object[] args)
    {
        TimeManager.RemoveTimeBack(new TimeBackHandle(this.GlassStay));
    }

    private void PlayShake()
    {
        CameraEffectMgr.Instance.ShowCameraShake(Camera.main.camera.gameObject, 0.15f, 0.01f);
    }
}
