using System.Collections.Generic;

/// <summary>
/// Saved story progress: how often each story was finished, and for stories whose Archive column
/// is 1 the step they had reached (resumed by StoryObject.StartActiveStory).
/// </summary>
public class StorySave : SaveBase
{
    public Dictionary<int, int> finishCounts;
    public Dictionary<int, int> runningIndexs;

    public override void Init()
    {
        base.Init();
        finishCounts = new Dictionary<int, int>();
        runningIndexs = new Dictionary<int, int>();
    }

    public int GetFinishCount(int pStoryId)
    {
        int count = 0;
        if (finishCounts != null)
        {
            finishCounts.TryGetValue(pStoryId, out count);
        }
        return count;
    }

    public void AddFinishCount(int pStoryId)
    {
        if (finishCounts == null)
        {
            finishCounts = new Dictionary<int, int>();
        }
        finishCounts[pStoryId] = GetFinishCount(pStoryId) + 1;
        SetRunningIndex(pStoryId, -1);
    }

    /// <summary>
    /// -1 when the story is not in progress.
    /// </summary>
    public int GetRunningIndex(int pStoryId)
    {
        int index;
        if (runningIndexs == null || !runningIndexs.TryGetValue(pStoryId, out index))
        {
            return -1;
        }
        return index;
    }

    public void SetRunningIndex(int pStoryId, int pIndex)
    {
        if (runningIndexs == null)
        {
            runningIndexs = new Dictionary<int, int>();
        }
        if (pIndex < 0)
        {
            runningIndexs.Remove(pStoryId);
        }
        else
        {
            runningIndexs[pStoryId] = pIndex;
        }
    }
}
