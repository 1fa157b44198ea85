using UnityEngine;

/// <summary>
/// CamerShake holds the intensity and the decay.
/// </summary>
public class ActCamerShake : ActionBase
{
    private float m_Intensity;
    private float m_Decay;

    public ActCamerShake(int pStoryId, int pIndex, StoryAction pStoryAction, ActionType pActionType)
    {
        Init(pStoryId, pIndex, pStoryAction, pActionType);

        this.m_Intensity = pStoryAction.CamerShake[0];
        this.m_Decay = pStoryAction.CamerShake[1];
    }
    public override void EntryAction()
    {
        base.EntryAction();

        // Finish is wrapped here and handed to the shake call, so this step reaches
        // FinishAction when the shake ends.
        TimerEndHandle endHandle = new TimerEndHandle(Finish);
        CameraEffectMgr.Instance.ShowCameraShake(UICamera.mainCamera.gameObject, m_Intensity, m_Decay, endHandle);
    }

    private void Finish(params object[] pArgs)
    {
        FinishAction();
    }
}
