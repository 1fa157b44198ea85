/*
 * Turns ammunition hits into monster damage and hit feedback. Bullet hits deal damage once per
 * call. Laser and transform-skill hits start the Hit coroutine, which deals m_Attack again every
 * amtData.Interval seconds until stopped. Every entry point except the int overload records the
 * weapon type in WeaponDispose, and boss monsters also show their HP bar.
 */
using UnityEngine;
using System;
using System.Collections;

public class HitMonsterHandler : MonoBehaviour
{
    public MonsterObject monsterObject;
    public MonsterHp monsterHp;
    public AmmunitionData amtData;
    private int m_Attack;
    private int m_Damage;

    public void BulletHitMonsterEnter(AmmunitionData amtData, Vector3 vec)
    {
        WeaponDispose.weaponType = WeaponType.Bullet;
        this.amtData = amtData;
        this.m_Attack = amtData.Damage;
        this.monsterObject.HitMonster(this.m_Attack);
        if (monsterObject.GetMosterType() == MosterType.Boss)
        {
            this.monsterHp.ShowHpProgessBar();
        }
        this.monsterObject.GetHitFx().PlayHitFx(this.amtData.HitFxId, vec);
        this.PlayHitAudio();
    }

    /// <summary>
    /// Applies the given attack without changing amtData, so the audio uses whatever ammunition was
    /// last stored, or none.
    /// </summary>
    public void BulletHitMonsterEnter(int attack)
    {
        if (monsterObject.GetMosterType() == MosterType.Boss)
        {
            monsterHp.ShowHpProgessBar();
        }
        monsterObject.HitMonster(attack);
        PlayHitAudio();
    }

    public void LaserHitMonsterEnter(AmmunitionData amtData)
    {
        WeaponDispose.weaponType = WeaponType.Laser;
        this.amtData = amtData;
        this.m_Attack = amtData.Damage;
        // Started by name so that LaserHitMonsterExit can stop it with the same string.
        base.StartCoroutine("Hit");
    }

    public void TransformSkillEnter(AmmunitionData amtData)
    {
        WeaponDispose.weaponType = WeaponType.Laser;
        this.amtData = amtData;
        // The current weapon's saved level selects its spec and its ammunition row.
        int currentId = Save.GetWeaponSaveData().CurrentId;
        int lev = Save.GetWeaponSaveData().WeaponUserDataDict[currentId.ToString()].Lev;
        WeaponSpec spec = WeaponManager.Instance.GetWeaponSpecDict()[currentId][lev];
        AmmunitionData weaponAmmunition = CsvTable<AmmunitionData>.GetRow(spec.GetAmmunitionId());
        int maxRandom = 0;
        int randomValue = UnityEngine.Random.Range(0, maxRandom + 1);
        float damageArg = 0f;
        this.m_Attack = (int)(weaponAmmunition.Damage * damageArg);
        // Started from the enumerator, not by name, so the StopCoroutine("Hit") in
        // LaserHitMonsterExit does not end this loop.
        base.StartCoroutine(Hit());
    }

    private IEnumerator Hit()
    {
        while(true)
        {
            monsterObject.HitMonster(m_Attack);
            if (monsterObject.GetMosterType() == MosterType.Boss)   
            {
                monsterHp.ShowHpProgessBar();
            }
            PlayHitAudio();
            yield return new WaitForSeconds(amtData.Interval);
        }
    }

    public void LaserHitMonsterExit()
    {
        StopCoroutine("Hit");
    }
    
    private void PlayHitAudio()
    {
        if (this.amtData != null)
        {
            AudioManager.Instance.PlayAudio(this.amtData.HitAudioId, -1f);
        }
    }
}
