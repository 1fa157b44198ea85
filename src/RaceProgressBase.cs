/*
 * Base for progress bars that sets itself up lazily on the first OnLoad and resets the player icon
 * to the start on each load.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 运动员进度条UI
/// </summary>
public abstract class RaceProgressBase : MonoBehaviour
{
    /// <summary>
    /// 玩家对象
    /// </summary>
    public IconMoveInRect player;

    protected bool isCached;

    protected GameObject parent;

    public bool isVisible 
    {
        // Before the first Cached call there is no parent, so the bar reads as not visible.
        get
        {
            if(parent == null)
            {
                return false;
            }
            return parent.activeSelf;
        }
    }

    protected virtual void Cached()
    {
        isCached = true;
        parent = gameObject;
        player.Init();
    }

    public virtual void OnLoad(float max,  List<float> checkPoints)
    {
        if (!isCached)
        {
            Cached();
        }
        player.Update(0);
    }

    public abstract void OnUpdate(float playerPos, List<float> npcsProgress);

    protected virtual void OnDisable()
    {

    }
}
