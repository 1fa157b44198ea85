/*
 * Plays sound effects and music by id through pooled Unity AudioSources. PlayAudio looks the id up
 * in the Audio CSV table, loads the clip from Resources and passes it to DoPlayAudio. DoPlayAudio
 * sends AudioOnce clips to one shared one-shot source. Loop clips go to an AudioInfo entry, reused
 * from AudioList when one is free or else newly created. SetVolume, StopAudio and StopAll walk
 * AudioList by id or mode, and stopping an entry frees it for reuse.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : ManagerBase {

    public static AudioManager Instance = new AudioManager();

    public AudioSource[] mAudioSource;

    /// <summary>
    /// Pool of looping channels; an entry with audioUsed false and a mode other than AudioSp can be
    /// taken over by a new loop.
    /// </summary>
    public List<AudioInfo> AudioList = new List<AudioInfo>();

    public static List<AudioObj> AudioObjList = new List<AudioObj>();

	public GameObject Accelerator;
    /// <summary>
    /// Holds the single AudioSource that every AudioOnce clip is played on with PlayOneShot.
    /// </summary>
    private GameObject AudioOnce;

    public int CurBgAudioId;

    public override void Init()
    {
        base.Init();
		BirthAccelAudio();
        // AudioPlayOnce reads AudioOnce, so this must run before any one-shot sound is played.
        BirthAudiOnce();
    }

    /// <summary>
    /// 初始化 AudioOnce
    /// </summary>
    void BirthAudiOnce()
    {
        AudioOnce = new GameObject();
        AudioOnce.name = "AudioOnce";
        AudioOnce.AddComponent<AudioSource>();
    }

	void BirthAccelAudio ()
	{	
		Accelerator = new GameObject ();
		Accelerator.name = "Audio_Accelerator";
		Accelerator.AddComponent<AudioObj> ();
		int audioId = Config.AccelAudio;
		AudioPlayMode mode = (AudioPlayMode)CsvTable<Audio>.GetRow (audioId).PlayMode;
		AudioSource source = Accelerator.AddComponent<AudioSource> ();
		AudioInfo newAudio = new AudioInfo (audioId, mode, source, false);
	}

    private AudioInfo BirthAudio(int pAudioId)
    {
        GameObject newAudio = new GameObject();
        newAudio.name = "Audio";
        AudioPlayMode mode = (AudioPlayMode)CsvTable<Audio>.GetRow(pAudioId).PlayMode;
        AudioSource source = newAudio.AddComponent<AudioSource>();
        AudioInfo newAudioInfo = new AudioInfo(pAudioId, mode, source, false);

        return newAudioInfo;
    }

    /// <summary>
    /// 查找可用声道
    /// </summary>
    AudioInfo AudioAvailable(AudioInfo pAudioInfo)
    {
        // The argument's own value is never returned: the result is the first free, non-AudioSp
        // entry in list order, or null.
        bool find = false;
        foreach (AudioInfo temp in AudioList)
        {
            if (!temp.audioUsed && temp.audioPlayMode != AudioPlayMode.AudioSp)
            {
                pAudioInfo = temp;
                find = true;
                break;
            }
        }
        if (find == false)
        {
            pAudioInfo = null;
        }
        return pAudioInfo;
    }

    public AudioClip PlayAudio(int pAudioId, float volume = -1)
    {
        // Ids of zero or below mean no sound and return null before any table lookup.
        if (pAudioId <= 0) return null;
        Audio audioCfg = CsvTable<Audio>.GetRow(pAudioId);
        if (audioCfg == null)
        {
            Debug.LogError("audio is null of " + pAudioId);
            return null;
        }
        // A clip missing from Resources yields null; it is still passed on, and both play paths
        // skip playback on a null clip.
        AudioClip audioClip = Resources.Load(audioCfg.AssetPath, typeof(AudioClip)) as AudioClip;
        DoPlayAudio(pAudioId, audioClip, volume);
        return audioClip;
    }

    /// <summary>
    /// Set by each one-shot call; since all one-shots share AudioOnce, once set it is always that
    /// same source.
    /// </summary>
    public AudioSource curAudioSourceOneShot;

    /// <summary>
    /// 停止播放当前AudioOneShot
    /// </summary>
    public void StopCurAudioOneShot()
    {
        if (curAudioSourceOneShot != null)
        {
            curAudioSourceOneShot.Stop();
        }
    }

    private void DoPlayAudio(int pAudioId, AudioClip pAudioClip, float volume)
    {
        AudioPlayMode mode = (AudioPlayMode)CsvTable<Audio>.GetRow(pAudioId).PlayMode;
        // -1 is the default meaning "use the table volume": PlayAudio(5) plays at row 5's Volume,
        // PlayAudio(5, 0.3f) at 0.3.
        if (volume == -1)
        {
            volume = CsvTable<Audio>.GetRow(pAudioId).Volume;
        }
        if (mode == AudioPlayMode.AudioOnce)
        {
            AudioPlayOnce(pAudioClip, volume);
        }
        else if (mode == AudioPlayMode.AudioLoop || mode == AudioPlayMode.MusicLoop)
        {
            AudioInfo newAudioInfo = new AudioInfo(-1, AudioPlayMode.AudioLoop, null, false);
            newAudioInfo = AudioAvailable(newAudioInfo);
            if (newAudioInfo == null)
            {
                newAudioInfo = BirthAudio(pAudioId);
            }
            else
            {
                // A reused entry takes the new id and mode so SetVolume and StopAudio can find it
                // by id.
                newAudioInfo.audioId = pAudioId;
                newAudioInfo.audioPlayMode = mode;
            }
            AudioList.Add(newAudioInfo);
            AudioPlayLoop(pAudioClip, newAudioInfo, volume);
        }
    }

    /// <summary>
    /// 一次性音效播放
    /// </summary>
    private void AudioPlayOnce(AudioClip pClip, float pVol)
    {
        if (!pClip) { return; };
        AudioSource source = AudioOnce.GetComponent<AudioSource>();
        // Stored before the null check, so StopCurAudioOneShot tests it for null itself.
        curAudioSourceOneShot = source;
        if (!source) { return; };
        source.PlayOneShot(pClip, pVol);

    }

    /// <summary>
    /// 循环播放
    /// </summary>
    private void AudioPlayLoop(AudioClip pClip, AudioInfo pAudioInfo, float pVol)
    {
        if (!pClip) { return; };
        AudioSource source = pAudioInfo.audioSource;
        source.audio.loop = true;
        source.volume = pVol;
        source.audio.clip = pClip;
        source.audio.Play();
        // Marks the channel busy so AudioAvailable skips it until StopAudio or StopAll frees it.
        pAudioInfo.audioUsed = true;
    }

    public void SetVolume(int audioId, float volume)
    {
        foreach (AudioInfo temp in AudioList)
        {
            if (temp.audioId != audioId) continue;
            temp.audioSource.audio.volume = volume;
        }
    }

    public void StopAudio(int pAudioId)
    {
        foreach (AudioInfo temp in AudioList)
        {
            if (temp.audioId == pAudioId && temp.audioPlayMode != AudioPlayMode.AudioOnce)
            {
                // Clearing the clip and audioUsed returns the channel to the pool.
                temp.audioSource.audio.clip = null;
                temp.audioSource.audio.Stop();
                temp.audioUsed = false;
            }
        }
    }

    public void StopAll()
    {
        foreach (AudioInfo temp in AudioList)
        {
            if (temp.audioPlayMode != AudioPlayMode.AudioOnce)
            {
                temp.audioSource.audio.clip = null;
                temp.audioSource.audio.Stop();
                temp.audioUsed = false;
            }
        }
    }

    public static void SetMute()
    {
        // AudioListener.pause pauses every AudioSource in the scene; SetNormal resumes them.
        AudioListener.pause = true;
    }

    public static void SetNormal()
    {
        AudioListener.pause = false;
    }
}
