using System.Collections.Generic;
/// <summary>
/// Keeps the IDs of levels in which gold has been taken in this chapter, each at most once.
/// </summary>
public class ChapterStatus
{
    List<int> golds;
    public int max;

    public ChapterStatus()
    {
        golds = new List<int> ();
    }

    public int goldCount
    {
        get
        {
            return golds.Count;
        }
    }

    /// <summary>
    /// Get gold for player.
    /// </summary>
    /// <param name="levelID">Target level ID.</param>
    /// <returns>If it was firsted get gold in target level.</returns>
    public bool GetGold(int levelID)
    {
        int index = golds.FindIndex((one) =>
        {
            return one == levelID;
        });
        bool conquered = index >= 0;
        bool firstPass = false;
        if (!conquered)
        {
            // A level counts only the first time, so goldCount never holds duplicates.
            firstPass = true;
            golds.Add(levelID);
        }
        return firstPass;
    }
}
