/*
 * Shows how many meters separate the player from one NPC during a race. Begin stores the progress
 * and goal sources and starts a Task running AutoUpdate, which every sysnDuration seconds reads
 * the player's rank from the goal label and calls UpdateGap; Clear stops that task. UpdateGap also
 * records whether the player is level with or ahead of that NPC.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 玩家与竞速时的距离表现。
/// </summary>
public class RaceRank
{
    public float player;
    public List<float> npcs;
}

public class RaceGap : MonoBehaviour
{
    public UILabel lbMeters;
    private RaceProgress progress;
    public float sysnDuration = 0.2f;
    private RaceGoalBase goal;
    public bool isPlayerAhead { get; private set; }
    GameObject group;
    Task updateTask;
    void Awake()
    {
        isPlayerAhead = false;
    }
    public void UpdateGap(int playerRank, float player, List<float> npcs)
    {
        if (playerRank <= 0)
            return;
        int count = npcs.Count;
        //playerRank>=1；
        int rank = playerRank - 1 - 1;
        //当rank==0时，按索引算就是-1,超出范围了，应该修改为玩家领先下最近的目标;
        if (rank < 0)
        {
            rank = count - 1;
            //rank==0时表示玩家比最后一个NPC还要领先，rank==-1;
            //倒数第一大于0时，距离绝对值等于倒数第一的进度减去玩家进度;
            //当player==npcs[npcCount-1]则表示玩家还未开始，此刻距离为0;
        }
        // Rank 3 compares with npcs[1] and rank 1 falls back to the last NPC; an empty list or a
        // rank of count + 2 or more leaves the label unchanged.
        if (rank >= 0 && rank < count)
        {
            float g = npcs[rank] - player;
            isPlayerAhead = g <= 0;
            UpdateMeter(g);
        }
    }

    void UpdateMeter(float meters)
    {
        // f0 rounds to whole meters, e.g. 12.6 shows 13 M; a negative gap prints with a minus
        // sign.
        lbMeters.text = string.Format("{0:f0} M", meters);
    }

    public void Begin(RaceProgress progress, RaceGoalBase goal)
    {
        this.progress = progress;
        this.goal = goal;
        updateTask = new Task(AutoUpdate());
        if (group == null)
            group = gameObject;
        UpdateMeter(0);
        group.SetActive(true);
    }

    IEnumerator AutoUpdate()
    {
        while (true)
        {
            int rank = 0;
            // Unparsable label text leaves rank 0, which UpdateGap ignores.
            int.TryParse(goal.curLabel.text, out rank);
            UpdateGap(rank, progress.rank.player, progress.rank.npcs);
            yield return new WaitForSeconds(sysnDuration);
        }
    }

    public void Clear()
    {
        if (updateTask != null)
        {
            updateTask.Stop();
            updateTask = null;
        }
    }

    void OnDisable()
    {
        if (group != null)
            group.SetActive(false);
    }
}
