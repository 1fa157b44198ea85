/*
 * Switches car lights. CarLight groups two front and two tail lamp objects, and LensSet builds one
 * for a car by finding its child objects by name. Turning a set on shows the tails at once and the
 * fronts either at once or after an open-animation delay scheduled with vp_Timer. Showing another
 * set first switches off the previous set's front lamps, which also cancels any pending delayed
 * turn-on.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 灯组
/// </summary>
public class CarLight
{
    public GameObject[] fronts;
    public GameObject[] tails;
    //开启关闭的动画时间
    public float animTime;
    /// <summary>
    /// One handle per set, so OnAtOnce can cancel a delayed switch-on that has not fired yet.
    /// </summary>
    vp_Timer.Handle handle = new vp_Timer.Handle();

    public CarLight()
    {
        fronts = new GameObject[2];
        tails = new GameObject[2];
    }
    /// <summary>
    /// 在开灯的时候动画结束后完全启用前灯
    /// </summary>
    public void OnDelay()
    {
        // A zero or negative animTime, which is the value when no animation was found, turns the
        // fronts on straight away.
        if (animTime <= 0) OnAtOnce(true);
        else vp_Timer.In(animTime, On, handle);
        for (int i = 0; i < tails.Length; i++)
        {
            if (tails[i] != null)
                tails[i].SetActive(true);
        }
    }
    void On()
    {
        OnAtOnce(true);
    }
    /// <summary>
    /// 开关前灯
    /// </summary>
    public void OnAtOnce(bool value)
    {
        for (int i = 0; i < fronts.Length; i++)
        {
            if (fronts[i] != null) fronts[i].SetActive(value);
        }
        if (handle != null) handle.Cancel();
    }
}
/// <summary>
/// 灯光设置
/// </summary>
public class LensSet
{
    static Dictionary<int, CarLight> lights;
    CarLight last;
    public LensSet()
    {
        // The map is static, yet each new LensSet replaces it.
        lights = new Dictionary<int, CarLight>();
    }
    public void Show(int id, Transform car)
    {
        if (lights.ContainsKey(id))
        {
            Light(lights[id]);
        }
        else
        {
            CarLight light = new CarLight();
            light.fronts[0] = GetLightObj(car, "LeftLight");
            light.fronts[1] = GetLightObj(car, "RightLight");
            light.tails[0] = GetLightObj(car, "putong");
            light.tails[1] = GetLightObj(car, "shache");
            // CheDeng names the child holding the lamp animator. Its controller is loaded from
            // Resources at Animator/<name>_light, and the 0.8 second delay is used only when that
            // asset exists.
            string anim = CsvTable<Car>.GetRow(id).CheDeng;
            if (!string.IsNullOrEmpty(anim))
            {
                var animator = ToolDispose.GetChild(car, anim).GetComponent<Animator>();
                if (animator != null)
                {
                    string animName = anim + "_light";
                    string path = "Animator/" + animName;
                    var controller = Resources.Load<RuntimeAnimatorController>(path);
                    animator.runtimeAnimatorController = controller;
                    if (controller != null)
                    {
                        light.animTime = 0.8f;
                    }
                }
            }
            Light(light);
        }
    }
    GameObject GetLightObj(Transform car, string name)
    {
        var tran = ToolDispose.GetChild(car, name);
        // Missing lamps stay null, and CarLight skips null entries.
        if (tran == null) return null;
        return tran.gameObject; 
    }
    void Light(CarLight light)
    {
        // Only the previous set's fronts are switched off; its tails are left as they are.
        if (last != null) last.OnAtOnce(false);
        light.OnDelay();
        last = light;
    }
}
