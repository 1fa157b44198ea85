/*
 * Holds one audio entry: its id, play mode, the AudioSource that plays it, and an in-use flag, all
 * set by the constructor.
 */
using UnityEngine;

public class AudioInfo
{


    public int audioId;

    public AudioPlayMode audioPlayMode;

    public AudioSource audioSource;

    public bool audioUsed;

        public AudioInfo(int pAudioId,AudioPlayMode pAudioPlayMode,AudioSource pAudioSource,bool pAudioUsed)
	{
	    audioId=pAudioId;
        audioPlayMode =pAudioPlayMode;
        audioSource = pAudioSource;
        audioUsed = pAudioUsed;
	}

}
