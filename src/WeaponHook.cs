/*
 * Shows a pair of weapons on the current car. Load must run first: it builds two FlyWeapons, the
 * second mirrored, and adds a handler to the caller's switch delegate that flies both out.
 * OnEnable asks WeaponCompare whether the saved weapon changed and, if so, loads its model
 * asynchronously. While that load runs, EndSwitch only records the car, and FinishLoadModel
 * rebuilds both models and then calls EndSwitch again.
 */
using System;
using UnityEngine;
using Holoville.HOTween;

public class WeaponHook
{
    WeaponCompare compare;
    Transform curCar;
    public FlyWeapon[] weapons;
    static float appearDuration = 0.5f;
    bool isReloading;
    WeaponSpec w;

    public WeaponHook()
    {
        compare = new WeaponCompare();
    }
    public void Load(ref Action beginSwitch)
    {
        weapons = new FlyWeapon[2];
        for (int i = 0; i < weapons.Length; i++)
        {
            weapons[i] = new FlyWeapon(appearDuration, EaseType.EaseInCubic);
        }
        weapons[1].isFlip = true;
        // beginSwitch is passed by reference, so the caller's delegate gets the handler.
        beginSwitch += delegate { foreach (var weapon in weapons) weapon.FlyOut(); };
    }
    public void EndSwitch(Transform car, bool isFirst)
    {
        curCar = car;//进化之后，调用了两次EndSwitch
        //如果正在装载模型则不操作，等模型载入完自己调用本函数
        if (isReloading) return;
        //以下显示最新武器
        Transform left = ToolDispose.GetChild(car, "WeaponPointL");
		// Both weapons snap onto the car's WeaponPointL and WeaponPointR children with no
		// animation.
		Transform right = ToolDispose.GetChild (car, "WeaponPointR");
        weapons[0].FirstHook(left);
        weapons[1].FirstHook(right);
    }
    /// <summary>
    /// 挂载武器
    /// </summary>
    public void OnEnable()
    {   
        //武器比较
        isReloading = compare.IsNeedReload(out w);
        if (isReloading)
        {
            LoadWeaponModel(w.GetModelId());
        }
    }
    private void LoadWeaponModel(int modelID)
    {
        //加载手持武器
        string modelAsset = CsvTable<Model>.GetRow(modelID).AssetPath;
		AssetManager.LoadAsync(this, modelAsset, FinishLoadModel, 2);
    }
    /// <summary>
    /// 模型已在缓冲池载入，只需要调用EndSwitch方法重新调用武器挂载流程
    /// </summary>
    private void FinishLoadModel(AssetResOut pAssetResout, params object[] pArgs)
    {
        foreach (var weapon in weapons) weapon.Reload(pAssetResout);
        // isReloading is cleared before EndSwitch is called, otherwise EndSwitch would return at
        // its guard.
        if (isReloading)
        {
            isReloading = false;
            if (curCar != null)
            {
                EndSwitch(curCar, true);
            }
        }   
    }
    public void Update()
    {
        
    }
}
