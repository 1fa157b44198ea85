/*
 * Holds the table that CgAnim uses to turn each CgAnimType into an Animator clip name, parameter
 * name, parameter type and value. It also manages the skip button for a running story.
 * LoadSkipbBtn creates the button and wires its click to SkipGgOnClick. SkipGgOnClick ends the
 * story whose id was stored last and then hides the button. cgStoryId is shared by LoadSkipbBtn,
 * SetSkipActive and the click, and whichever of them ran last decides which story the click ends.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CgDispose
{
    public static GameObject SkipBtn = null;
    private static int cgStoryId;

    /// <summary>
    /// 动画参数字典,获取动画名字,拥有的参数,参数类型
    /// </summary>
    public static Dictionary<CgAnimType, AnimInfo> CgAnimCtrlDict = new Dictionary<CgAnimType, AnimInfo>()
    {
        {CgAnimType.transform, new AnimInfo("transform","animId",CtrlType.Int,1)},
        {CgAnimType.run, new AnimInfo("run","animId",CtrlType.Int,2)},
        {CgAnimType.transform_car, new AnimInfo("tranform_car","animId",CtrlType.Int,3)},
        {CgAnimType.hit,new AnimInfo("Vibrate","hit",CtrlType.Trigger,null)},
         {CgAnimType.jump,new AnimInfo("CarJumpAnim","jump",CtrlType.Bool,1)},
		{CgAnimType.normal,new AnimInfo("New State","jump",CtrlType.Bool,1)},
        {CgAnimType.die,new AnimInfo("hit","anim",CtrlType.Float,0.1f)},
         {CgAnimType.fire_1,new AnimInfo("Fire_1","animId",CtrlType.Int,4)},
         {CgAnimType.fire_2,new AnimInfo("Fire_2","animId",CtrlType.Int,5)},
         {CgAnimType.lie,new AnimInfo("lie","animId",CtrlType.Int,4)},
         {CgAnimType.bee_fire,new AnimInfo("bee_fire","animId",CtrlType.Int,4)}
    };

    /// <summary>
    /// The button is parented to UICamera.currentCamera at local position zero and scale one, so an
    /// NGUI camera must be current when this is called.
    /// </summary>
    public static void LoadSkipbBtn(int pStoryId)
    {
        cgStoryId = pStoryId;
        SkipBtn = GameObject.Instantiate(Resources.Load("UI/Plot/SkipButton")) as GameObject;
        //直接挂上UI
        SkipBtn.transform.parent = UICamera.currentCamera.transform;
        SkipBtn.transform.localPosition = Vector3.zero;
        SkipBtn.transform.localScale = Vector3.one;
        SkipLan skipLborder = SkipBtn.AddComponent<SkipLan>();
        skipLborder.Label = SkipBtn.transform.GetComponentInChildren<UILabel>();
        SetSkipCg();
    }

    /// <summary>
    /// Each call adds another click delegate. Two calls on the same button would make one click
    /// call SkipGgOnClick twice.
    /// </summary>
    public static void SetSkipCg()
    {
        if (SkipBtn)
        {
            UIButton uibtn = SkipBtn.GetComponent<UIButton>();
            if (uibtn)
            {
                EventDelegate.Add(uibtn.onClick, () => { SkipGgOnClick(); });
            }
        }
    }

    public static void SkipGgOnClick()
    {
        // The stored id is used once and then reset to 0.
        StoryManager.OverStory(cgStoryId);
        cgStoryId = 0;
        SetSkipActive(false);
    }

    /// <summary>
    /// 是否显示跳过
    /// </summary>
    public static void SetSkipActive(bool pShow, int pStoryId = 0)
    {
        // Every call overwrites cgStoryId. Showing the button without a story id makes a later
        // click end story 0.
        cgStoryId = pStoryId;
        if (SkipBtn)
        {
            SkipBtn.SetActive(pShow);
        }
    }
}

/// <summary>
/// cg动画信息（动画Name、参数Name、控制类型、默认数值）
/// </summary>
public class AnimInfo
{
    /// <summary>
    /// AnimName is the clip name given to AnimTimer for zero-time steps, and AnimCtrlName is the
    /// Animator parameter. Value is unboxed according to AnimType in CgAnim.PlayAnim: an int for
    /// Int and Bool, a float for Float, and unused for Trigger.
    /// </summary>
    public string AnimName;
    public string AnimCtrlName;
    public CtrlType AnimType;
    public System.Object Value;

    public AnimInfo(string pAnimName, string pAnimCtrlName, CtrlType pAnimType, System.Object pValue)
    {
        AnimName = pAnimName;
        AnimCtrlName = pAnimCtrlName;
        AnimType = pAnimType;
        Value = pValue;
    }
}
