/*
 * Turns a weapon id and level into a live weapon object for the player. WeaponStrategy.UseWeapon
 * acts only on UseWeaponType.Player and hands off to a new PlayerUseWeapon. That method looks up
 * the WeaponSpec and sets the shared WeaponDispose.weaponType. It then builds the matching weapon
 * class, registers it with ShootManager under the id, and wires its fire and effect points, which
 * it finds through WeaponDispose. AOE and MonsterMissile weapons fire at once, while Bullet and
 * Laser load a model and do not shoot here.
 */
using UnityEngine;

//变化策略
public class WeaponStrategy
{
    public WeaponStrategy() { }

    /// <summary>
    /// Any type other than Player returns without doing anything; level defaults to 1.
    /// </summary>
    public void UseWeapon(UseWeaponType type, int id, int level = 1)
    {
        if (type == UseWeaponType.Player)
        {
            PlayerUseWeapon UseWeapon = new PlayerUseWeapon();
            UseWeapon.UseWeapon(id, level);
        }

    }
}

//玩家武器使用策略
public class PlayerUseWeapon
{
    public PlayerUseWeapon() { }

    public void UseWeapon(int id, int level = 1)
    {
        // This is set before the switch, so a spec type with no case, such as MonsterLaser,
        // Transform or Mine, leaves WeaponDispose.weaponType as Bullet.
        WeaponDispose.weaponType = WeaponType.Bullet;
        // The spec is indexed by weapon id first and then by level.
        WeaponSpec weaponSpec = WeaponManager.Instance.GetWeaponSpecDict()[id][level];

        // This GetType is the spec's own method and returns a WeaponType, not a System.Type.
        WeaponType t = weaponSpec.GetType();
        switch (t)
        {
            //子弹
            case WeaponType.Bullet:
                {
                    

                    WeaponDispose.weaponType = WeaponType.Bullet;
                    WeaponBullet weapon = new WeaponBullet(weaponSpec);
                    // The weapon is registered under its id before its model and points are set.
                    ShootManager.Instance.AddPlayerWeaponDict(id, weapon);

                    // Only Bullet and Laser load a model here; AOE and MonsterMissile skip this
                    // step.
                    weapon.SetWeaponModel();

                    // The fire point id count sizes both arrays, so GetFireFxPointId must have at
                    // least as many entries. With two ids, slots 0 and 1 each pair a fire point
                    // with the effect point at the same index.
                    int nPointlength = weapon.GetFirePointId().Length;

                    Transform[] pointTransform = new Transform[nPointlength];
                    Transform[] pointFxTransform = new Transform[nPointlength];

                    for (int nIndex = 0; nIndex < nPointlength; nIndex++)
                    {
                        pointTransform[nIndex] = WeaponDispose.GetFirePoint(weapon.GetFirePointId()[nIndex]);
                        pointFxTransform[nIndex] = WeaponDispose.GetFirePoint(weapon.GetFireFxPointId()[nIndex]);

                    }

                    weapon.SetFirePoint(pointTransform);
                    weapon.SetFireFxPoint(pointFxTransform);

                    break;
                }
            //激光
            case WeaponType.Laser:
                {
                    

                    WeaponDispose.weaponType = WeaponType.Laser;
                    WeaponLaser weapon = new WeaponLaser(weaponSpec);
                    ShootManager.Instance.AddPlayerWeaponDict(id, weapon);

                    weapon.SetWeaponModel();

                    int nPointlength = weapon.GetFirePointId().Length;

                    Transform[] pointTransform = new Transform[nPointlength];
                    Transform[] pointFxTransform = new Transform[nPointlength];

                    for (int nIndex = 0; nIndex < nPointlength; nIndex++)
                    {
                        pointTransform[nIndex] = WeaponDispose.GetFirePoint(weapon.GetFirePointId()[nIndex]);
                        pointFxTransform[nIndex] = WeaponDispose.GetFirePoint(weapon.GetFireFxPointId()[nIndex]);
                    }

                    weapon.SetFirePoint(pointTransform);
                    weapon.SetFireFxPoint(pointFxTransform);

                    break;
                }
            //AOE
            case WeaponType.AOE:
                {

                    WeaponDispose.weaponType = WeaponType.AOE;
                    WeaponAOE weapon = new WeaponAOE(weaponSpec);
                    ShootManager.Instance.AddPlayerWeaponDict(id, weapon);

                    int nPointlength = weapon.GetFirePointId().Length;

                    Transform[] pointTransform = new Transform[nPointlength];
                    Transform[] pointFxTransform = new Transform[nPointlength];

                    for (int nIndex = 0; nIndex < nPointlength; nIndex++)
                    {
                        pointTransform[nIndex] = WeaponDispose.GetFirePoint(weapon.GetFirePointId()[nIndex]);
                        pointFxTransform[nIndex] = WeaponDispose.GetFirePoint(weapon.GetFireFxPointId()[nIndex]);

                    }

                    weapon.SetFirePoint(pointTransform);
                    weapon.SetFireFxPoint(pointFxTransform);

                    // AOE fires as soon as its points are set, unlike Bullet and Laser.
                    weapon.Shoot();
                    break;
                }
            //怪物的空中导弹
            case WeaponType.MonsterMissile:
                {

                    WeaponDispose.weaponType = WeaponType.MonsterMissile;
                    WeaponMissile weapon = new WeaponMissile(weaponSpec);
                    ShootManager.Instance.AddPlayerWeaponDict(id, weapon);

                    int nPointlength = weapon.GetFirePointId().Length;

                    Transform[] pointTransform = new Transform[nPointlength];
                    Transform[] pointFxTransform = new Transform[nPointlength];

                    for (int nIndex = 0; nIndex < nPointlength; nIndex++)
                    {
                        pointTransform[nIndex] = WeaponDispose.GetFirePoint(weapon.GetFirePointId()[nIndex]);
                        pointFxTransform[nIndex] = WeaponDispose.GetFirePoint(weapon.GetFireFxPointId()[nIndex]);

                    }

                    weapon.SetFirePoint(pointTransform);
                    weapon.SetFireFxPoint(pointFxTransform);

                    // The missile, like AOE, fires right after its points are set.
                    weapon.Shoot();
                    break;
                }
        }


    }
}
