/*
 * A weapon whose ammunition row comes from the spec's transform ammunition id. It loads its model
 * through LoadTwoWeapon, its Shoot does nothing, and stopping works through a
 * ShootTransformSkillMono component.
 */
using UnityEngine;

//变形武器
public class WeaponTransform : Weapon
{
    protected ShootTransformSkillMono shootTransformSkillMono;

    public WeaponTransform(WeaponSpec spec)
        : base(spec)
    {
        //获取弹药表信息
        this.ammunitionData = CsvTable<AmmunitionData>.GetRow(spec.GetTransAmmunitionId());
    }

    //设置武器模型
    public override void SetWeaponModel()
    {
        ILoadWeaponModel model = new LoadTwoWeapon();
        model.LoadModel(weaponSpec.GetModelId(), ammunitionData.WeaponFxId);
    }

    public override void Shoot() {}

    public override void StopShoot()
    {
        if (shootTransformSkillMono)
        {
            shootTransformSkillMono.StopShoot();
        }
    }

    public override void Unload()
    {
        // It stops first, so the component halts before it is destroyed.
        StopShoot();
        if (shootTransformSkillMono)
            UnityEngine.GameObject.Destroy(shootTransformSkillMono);
    }
}
