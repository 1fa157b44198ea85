/*
 * Plays or stops a sound: PlayAudio holds the audio id, then the play time, and a time of 0 stops
 * that audio instead of playing it.
 */
using UnityEngine;

public class ActAudio : ActionBase
{
    public ActAudio(int pStoryId, int pIndex, StoryAction pStoryAction, ActionType pActionType)
    {
        Init(pStoryId, pIndex, pStoryAction, pActionType);
        audioId = pStoryAction.PlayAudio[0];
        playTime = pStoryAction.PlayAudio[1];
    }

    public int playTime { get; private set; }

    public int audioId { get; private set; }

    public override void EntryAction()
    {
        base.EntryAction();

        if (playTime == 0)
        {
            AudioManager.Instance.StopAudio(audioId);
        }
        else
        {
            AudioManager.Instance.PlayAudio(audioId, -1);
            // Once playTime has passed, OnAfterTime stops the sound and finishes the step.
            AfterTime(playTime);
        }
    }

    public override void OnAfterTime()
    {
        AudioManager.Instance.StopAudio(audioId);
        FinishAction();
    }
}
