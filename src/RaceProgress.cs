/*
 * Shows race progress. On load it places a pooled marker for each checkpoint and hides the bar
 * when the race length is not positive. Each update stores positions in rank and moves the player
 * icon. isLoaded is static, so all instances share it, and updates are ignored until some OnLoad
 * runs and again after a disable.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 进度条
/// </summary>
public class RaceProgress : RaceProgressBase
{
    /// <summary>
    /// 检查点预设
    /// </summary>
    public GameObject cpPrefab;

    /// <summary>
    /// 检查点对象池
    /// </summary>
    private PersistPool<Transform> cpPool;

    /// <summary>
    /// 检查点存放的视口大小
    /// </summary>
    public UIWidget cpRect;

    protected float max;

    private bool isNpcReady;

    private static bool isLoaded;

    public RaceRank rank;

    protected override void Cached()
    {
        base.Cached();
        cpPool = new PersistPool<Transform>(cpPrefab, parent);
        rank = new RaceRank();
    }

    public override void OnLoad(float max, System.Collections.Generic.List<float> checkPoints)
    {
        base.OnLoad(max, checkPoints);
        this.max = max;
        if(checkPoints != null && checkPoints.Count > 0)
        {
            var pos = cpRect.transform.localPosition;
            for (int i = 0; i < checkPoints.Count; i++)
            {
                var tmp = cpPool.Generate();
                var percent = GetRacingPercent(checkPoints[i]);
                // Example: max 1000, a checkpoint at 250 and a cpRect width of 400 place a marker
                // 100 to the right of cpRect.
                tmp.localPosition = pos + percent * cpRect.width * Vector3.right;
            }
        }
        parent.SetActive(max > 0);

        isLoaded = true;
    }

    public override void OnUpdate(float playerPos, System.Collections.Generic.List<float> npcsProgress)
    {
        if(isLoaded)
        {
            rank.player = playerPos;
            rank.npcs = npcsProgress;
            // The fraction is not clamped here; IconMoveInRect.Update clamps it to 0..1.
            player.Update(GetRacingPercent(playerPos));
        }
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        isLoaded = false;
        if (cpPool != null)
        {
            cpPool.OnDisable();
        }
        if (parent != null)
        {
            parent.SetActive(false);
        }
    }

    /// <summary>
    /// 返回值是0-1
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    protected float GetRacingPercent(float value)
    {
        // A race length of zero or less gives 0 rather than dividing by it.
        if(max <= 0)
        {
            return 0;
        }
        var percent = value / max;
        return percent;
    }
}
