/*
 * A CsvRow row for one level: chapter and sequence numbers, track ids, NPC and prop settings, star
 * thresholds and reward strings, story ids and assorted flags. MapChapter collects these rows,
 * sorts them by Seq and matches them by ID, which Level inherits since it declares none of its
 * own.
 */
using UnityEngine;

public class Level : CsvRow {
    public int Chapter { get; private set; }
    /// <summary>
    /// Seq fixes a level's position inside its chapter: MapChapter.Init sorts on it, and the
    /// editor-only continuity check expects consecutive values such as 1, 2, 3.
    /// </summary>
    public int Seq { get; private set; }
    public string Name { get; private set; }
    /// <summary>
    /// TrackID, StoryId, PropNormal, PropPile, PropFix, EndStoryId, DestroyCarType, StoryCg and
    /// FailEntrys are int arrays, so one row can name several of each.
    /// </summary>
    public int[] TrackID { get; private set; }
    public int Fee { get; private set; }
    public string Msg { get; private set; }
    public int NodeType { get; private set; }
    public int Music { get; private set; }
    public int GKType { get; private set; }
    public int Unlock { get; private set; }
    public int Suggest { get; private set; }
    public int SceneEnd { get; private set; }
    public int[] StoryId { get; private set; }
    public string CheckPoint { get; private set; }
    public int ActorView { get; private set; }
    public string[] ActorNpc { get; private set; }
    public int NormalNpc { get; private set; }
    public int ReverseNpc { get; private set; }
    public int WaveNpc { get; private set; }
    public int[] PropNormal { get; private set; }
    public int[] PropPile { get; private set; }
    public int[] PropFix { get; private set; }
    public string GKDes { get; private set; }
    public string GKStarLevel { get; private set; }
    public string Unit { get; private set; }
    public int Revive { get; private set; }
    public int GameTime { get; private set; }
    public int Pass { get; private set; }
    public int[] EndStoryId { get; private set; }
    /// <summary>
    /// Copper, Silver and Gold are ints while the matching Reward columns stay raw strings, so any
    /// parsing of reward lists happens outside this class.
    /// </summary>
    public int Copper { get; private set; }
    public int Silver { get; private set; }
    public int Gold { get; private set; }
    public int RewardCoin { get; private set; }
    public string RewardFirst { get; private set; }
    public string RewardCopper { get; private set; }
    public string RewardSilver { get; private set; }
    public string RewardGold { get; private set; }
    public string k { get; private set; }
    public string l { get; private set; }
    public string m { get; private set; }
    public string GetItem { get; private set; }
    public int[] DestroyCarType { get; private set; }
    public int EnterNextGK { get; private set; }
    public int[] StoryCg { get; private set; }
    public string Orther { get; private set; }
    public string Beizhu { get; private set; }
    public int[] FailEntrys { get; private set; }
    public int ShowOTFx { get; private set; }
}
