/*
 * Moves one weapon model attached to a car. Reload swaps in a new instance parked out of sight,
 * and FirstHook snaps it onto a mount point at once. FlyOut or FlyIn set a state that Update then
 * advances each frame with a 0-to-1 tween until the state returns to Stable.
 */
using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// 补间显示武器，由武器升级家族逻辑管理
/// </summary>
public class FlyWeapon
{
    public Transform trans;
    TweenVar anim;
    Vector3 offset;
    public bool isFlip;
    WeaponState state;
    float t;
    public static float flyDistance = 100;

    public FlyWeapon(float duration, EaseType ease)
    {
        anim = new TweenVar(0, 1, duration);
        anim.easeType = ease;
    }
    /// <summary>
    /// 武器飞出
    /// </summary>
    public void FlyOut()
    {
        state = WeaponState.FlyOut;
    }
    /// <summary>
    /// 第一次挂载武器，不需要表演
    /// </summary>
    public void FirstHook(Transform hook)
    {
        state = WeaponState.Stable;
        trans.parent = hook;
        trans.localEulerAngles = Vector3.zero;
        trans.localPosition = Vector3.zero;
    }
    public void FlyIn(Transform hook)
    {
        // Setting parent keeps the world position, so the local offset from the hook is what
        // Update then shrinks to zero.
        trans.parent = hook;
        trans.localEulerAngles = Vector3.zero;
        state = WeaponState.FlyIn;
    }
    public void Reload(AssetResOut a)
    {
        if (trans != null) GameObject.Destroy(trans.gameObject);
        trans = a.CreateGameObject().transform;
        trans.position = Vector3.up * 1000;//隐藏起来
        Vector3 scale = Vector3.one;
        if (isFlip) scale.x = -1;
        // isFlip mirrors the model on x, which gives the second weapon of a pair its mirror image.
        trans.localScale = scale;
    }
    public void Update()
    {
        if (trans == null) return;
        switch (state)
        {
            case WeaponState.FlyOut:
                t = anim.Update(Time.deltaTime, true);
                // Moves the weapon straight up by the tween value times flyDistance; for example,
                // t 0.5 gives 50 units above the hook.
                offset.y = t * flyDistance;
                trans.localPosition = offset;
                if (t >= 1) state = WeaponState.Stable;
                break;
            case WeaponState.FlyIn:
                t = anim.Update(-Time.deltaTime, true);
                // The tween runs backward, and each frame the current offset is scaled by t, so
                // the weapon reaches the hook when t hits 0.
                trans.localPosition = Vector3.Lerp(Vector3.zero, trans.localPosition, t);
                if (t <= 0) state = WeaponState.Stable;
                break;
        }
    }

    public enum WeaponState
    {
        Stable, FlyOut, FlyIn
    }
}
