/*
 * Drives a looping sound whose pitch follows a speed value. On Start it takes its sound id from
 * Config.AccelAudio and loads the clip from Resources into the AudioSource on the same GameObject.
 * It then sets looping, the table volume and the minimum pitch. PitchChange stores a target pitch
 * and turns on per-frame pitch updates in Update, and StopAudio and PauseAudio turn them off
 * again.
 */
using UnityEngine;
/*
 * 加速音效播放脚本
 * */
public class AudioObj : MonoBehaviour
{
    //m_AudioSourceID
    private int AudioId;

    //AudioClip
    private AudioClip m_AudioClip;

    //AudioSource        
    private AudioSource m_AudioSource;

    //最大频率
    const float m_MaxPitch = 1.7f;

    //最小频率
    const float m_MinPitch = 0.9f;

    //频率
    private float m_Pitch;

    //音效播放状态
    private bool isAudioPlay;

    void Start()
    {
        AudioId = Config.AccelAudio;
        Init();
    }

    /// <summary>
    /// 初始化音效
    /// </summary>
    public void Init()
    {
        m_AudioSource = GetComponent<AudioSource>();

            LoadAudio(true);
    }


    void Update()
    {
        // Pitch is only pushed while a PitchChange has happened since the last stop or pause.
        if (isAudioPlay)
            m_AudioSource.audio.pitch = m_Pitch;
    }
    /// <summary>
    /// 加载音效
    /// </summary>
    void LoadAudio(bool pPlayRightNow)
    {
        string m_path = CsvTable<Audio>.GetRow(AudioId).AssetPath;
        DoFinishLoadAudio(m_path, pPlayRightNow);
    }

    /// <summary>
    /// 加载音效
    /// </summary>
    void DoFinishLoadAudio(string pPath, bool pPlayRightNow)
    {
        m_AudioClip = Resources.Load(pPath, typeof(AudioClip)) as AudioClip;
        if (pPlayRightNow){
            m_AudioSource.audio.clip = m_AudioClip;
        }

        // Without a clip the source keeps its previous settings and PlayAudio later does nothing.
        if (!m_AudioSource.audio.clip) { return; };

        m_AudioSource.playOnAwake = false;
        m_AudioSource.audio.loop = true;
        m_AudioSource.audio.volume = CsvTable<Audio>.GetRow(Config.AccelAudio).Volume;
        m_AudioSource.audio.pitch = m_MinPitch;
    }
    /// <summary>
    /// 播放音效
    /// </summary>
    public void PlayAudio()
    {
        // No playback while there is no player or the player is hidden.
        if (PlayerManager.GetPlayer() == null || PlayerManager.GetPlayer().InHide()) {
            return;
        }

        if (!m_AudioSource) { return; };
        if (!m_AudioSource.audio.clip) { return; };

        m_AudioSource.audio.Play();
    }

    /// <summary>
    /// 停止音效
    /// </summary>
    public void StopAudio()
    {
        if (!m_AudioSource) { return; };
        if (!m_AudioSource.audio.clip) { return; };

        m_AudioSource.audio.Stop();
        isAudioPlay = false;
    }
    /// <summary>
    /// 暂停音效
    /// </summary>
    public void PauseAudio()
    {
        if (!m_AudioSource) { return; };
        if (!m_AudioSource.audio.clip) { return; };

        m_AudioSource.audio.Pause();
        isAudioPlay = false;
    }
    /// <summary>
    /// 改变频率
    /// </summary>
    public void PitchChange(float pMoveSpeedPer)
    {
        isAudioPlay = true;
        // The speed fraction is added to 0.9 and capped at 1.7: 0.5 gives 1.4, and 1.0 gives 1.9,
        // which becomes 1.7; only the upper bound is clamped.
        m_Pitch = m_MinPitch + pMoveSpeedPer;
        if (m_Pitch >= m_MaxPitch)
            m_Pitch = m_MaxPitch;
    }

}
