using UnityEngine;

/// <summary>
/// 怪物碰撞处理脚本 on a monster's hit box: a player bullet or missile that strikes it deals its
/// damage through the monster's HitMonsterHandler and is taken away.
/// </summary>
public class MonsterEvent : MonoBehaviour
{
    void OnCollisionEnter(Collision pCollision)
    {
        if (!pCollision.gameObject.CompareTag("Bullet"))
        {
            return;
        }
        AmmunitionInfo tInfo = pCollision.gameObject.GetComponentInParent<AmmunitionInfo>();
        HitMonsterHandler tHandler = GetComponentInParent<HitMonsterHandler>();
        if (tInfo == null || tHandler == null)
        {
            return;
        }
        Vector3 tPoint = pCollision.contacts.Length > 0 ? pCollision.contacts[0].point : transform.position;
        tHandler.BulletHitMonsterEnter(tInfo.ammunitionData, tPoint);
        BulletMove tBullet = tInfo.GetComponent<BulletMove>();
        if (tBullet != null)
        {
            tBullet.RecyleObj();
        }
        PlayerMissileMove tMissile = tInfo.GetComponent<PlayerMissileMove>();
        if (tMissile != null)
        {
            tMissile.OnKill();
        }
    }
}
