/*
 * Shows one dialogue step. ShowDialogue puts up the portrait, then the text background, then calls
 * the empty skip-button hook. StopDialogue clears the background and can also hide the shared
 * portrait. NormalDialogue fills both from one TalkItem and parents them under
 * DialogueManager.Instance's dialogue object. StopDialogue expects ShowBackGround to have run,
 * since it clears m_cDialogueBackGround without a null check.
 */
using UnityEngine;
public abstract class DialogueBase
{
    public DialogueBackGround m_cDialogueBackGround;

    public void ShowDialogue()
    {
        ShowPhoto();
        //显示对话框的背景
        ShowBackGround();

        ShowSkipButton();
    }

    public void StopDialogue(bool canHidePhoto)
    {
        if (canHidePhoto)
            DialoguePhoto.GetInstance().Hide();

        m_cDialogueBackGround.Clear();
    }

    public void ShowSkipButton()
    { 
    
    }

    public abstract void ShowBackGround();
    public abstract void ShowPhoto();
}

public class NormalDialogue : DialogueBase
{
    private TalkItem m_cTalkItem;
    public NormalDialogue(TalkItem talkItem)
    {
        m_cTalkItem = talkItem;
    }
    public override void ShowBackGround() 
    {
        // The background is built only on the first call for this instance; later calls just show
        // it again.
        if (m_cDialogueBackGround == null)
        {
            BackGroundSpec spec = new BackGroundSpec();
            spec.CharacterName = m_cTalkItem.characterName;
            spec.Content = m_cTalkItem.msg;
            spec.DialogueType = m_cTalkItem.talkType;
            spec.PlayType = m_cTalkItem.endType;
            spec.CanScale = m_cTalkItem.zoom;
            spec.IsFinger = m_cTalkItem.finger;

            spec.Pos = m_cTalkItem.headPoint;
            spec.ModelId = m_cTalkItem.ModelId;
            spec.ModelScale = m_cTalkItem.ModelScale;
            m_cDialogueBackGround = new DialogueBackGround(spec);
            
            m_cDialogueBackGround.SetRoot(DialogueManager.Instance.GetDialogueObject());
        }
        m_cDialogueBackGround.Show();                                                                            
    }

    /// <summary>
    /// DialoguePhoto is one shared instance, so each call overwrites the spec left by the previous
    /// dialogue before showing it.
    /// </summary>
    public override void ShowPhoto()
    {
        PhotoSpec spec = new PhotoSpec();
        spec.IdArray = m_cTalkItem.headIds;
        spec.Pos = m_cTalkItem.headPoint;
        spec.CanClear = m_cTalkItem.clear;
        spec.CanVibrate = m_cTalkItem.vibrate;
        spec.DirectArray = m_cTalkItem.direct;
        DialoguePhoto.GetInstance().SetSpec(spec);
        DialoguePhoto.GetInstance().SetRoot(DialogueManager.Instance.GetDialogueObject());
        DialoguePhoto.GetInstance().Show();
    }
}
