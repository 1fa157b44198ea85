using UnityEngine;

/// <summary>
/// Plays the levels that are only a story (GKType.Story) or a CG show: Play runs the stories of the
/// level picked in RaceLevel.Need, and when one of them is over (or cannot be found) End unlocks
/// the next level and goes back to the map. A CG show level runs as a scene and ends through its
/// level condition, so End only forgets it.
/// </summary>
public class StoryPlayer
{
    private static StoryPlayer mInstance = new StoryPlayer();

    public static StoryPlayer instance { get { return mInstance; } }

    private GKObject m_GK;
    private bool m_IsCgShow;

    public void Play()
    {
        m_GK = RaceLevel.Need.gk;
        m_IsCgShow = false;
        m_GK.ActiveStory();
    }

    public void PlayCgShowGk()
    {
        m_GK = RaceLevel.Need.gk;
        m_IsCgShow = true;
    }

    public void End()
    {
        if (m_GK == null)
        {
            return;
        }
        m_GK = null;
        if (!m_IsCgShow)
        {
            RaceLevel.instance.Unlock();
            UIChange.instance.JumpTo("Chapters");
        }
    }

    /// <summary>
    /// Told by StoryObject when a story ends.
    /// </summary>
    public void OnStoryOver(int pStoryId)
    {
        if (m_GK != null && System.Array.IndexOf(m_GK.storyIds, pStoryId) >= 0)
        {
            End();
        }
    }
}
