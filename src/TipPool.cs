/*
 * Holds the prefabs and the parent object used to build persistent pools of hint arrows and text
 * boxes.
 */
using System;

using UnityEngine;

public class TipStep
{
    /// <summary>
    /// Pairs the arrow and the text box used for one hint step.
    /// </summary>
    public ArrowHint arrow;
    public ArrowTip tip;
}

// 处理提示物体(箭头、方框)的管理
// 负责计算该节点是否改变，如果改变则重新播放动画，否则恢复到节点状态
[Serializable]
public class TipPool
{
    public GameObject arrowPrefab;
    public GameObject tipPrefab;

    /// <summary>
    /// 父区域，ui设置的区域，放在此区域下面
    /// </summary>
    public GameObject parent;

    public PersistPool<ArrowHint> arrows;
    public PersistPool<ArrowTip> tips;

    public void Init()
    {
        // Init must run before Clear, which forwards OnDisable to both pools.
        arrows = new PersistPool<ArrowHint>(arrowPrefab, parent);
        tips = new PersistPool<ArrowTip>(tipPrefab, parent);
    }

    public void Clear()
    {
        arrows.OnDisable();
        tips.OnDisable();
    }
}
