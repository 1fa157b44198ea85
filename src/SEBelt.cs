/*
 * Plays a voice sound effect while lowering the background music, then brings the music back. Play
 * stops any current one-shot and lowers the chosen background track to 0.1 volume. It plays the
 * effect and schedules Recover on a reused timer handle, after the longer of the clip length and
 * recoverTime. Recover restores the track's volume and raises finished. A new Play cancels the
 * recovery still pending from the previous call.
 */
using UnityEngine;

/// <summary>
/// 角色说话音效同步
/// 使该角色说话时，背景音效立即变小音量，等说话音效播放完毕后恢复
/// </summary>
public class SEBelt
{
    private SEBelt() { }

    public static readonly SEBelt instance = new SEBelt();

    /// <summary>
    /// 音效的持续时间
    /// </summary>
    public float time { get; private set; }

    private vp_Timer.Handle handle;

    private float defBGVolume;

    private int bgID;

    /// <summary>
    /// 如果没有背景音乐，则指定id为小于等于0
    /// </summary>
    /// <param name="seID"> sound effect id</param>
    /// <param name="recoverTime">恢复背景音的时间，和挂在该Se的girl的hold时间叠加判断，用于控制剧情对话</param>
    public void Play(int seID, float recoverTime = 0f, int bgID = 0)
    {
        AudioManager am = AudioManager.Instance;
        am.StopCurAudioOneShot();
        if (bgID <= 0)
        {
            // A bgID of zero or below falls back to the track that is currently playing.
            bgID = am.CurBgAudioId;
        }
        this.bgID = bgID;
        // The restored volume is the track's value in the Audio table, not whatever level it had
        // just before ducking.
        defBGVolume = CsvTable<Audio>.GetRow(bgID).Volume;
        am.SetVolume(bgID, 0.1f);
        var clip = am.PlayAudio(seID);
        // Example: a 2.5 s clip with recoverTime 4 waits 4 s; with recoverTime 0 it waits 2.5 s.
        time = Mathf.Max(clip.length, recoverTime);
        if (handle == null)
        {
            handle = new vp_Timer.Handle();
        }
        handle.Cancel();
        vp_Timer.In(time, Recover, handle);  
    }

    public void Recover()
    {
        AudioManager.Instance.SetVolume(bgID, defBGVolume);
        if (handle != null)
        {
            handle.Cancel();
        }
        if (finished != null)
        {
            finished();
        }
    }

    public event System.Action finished;
    
}
