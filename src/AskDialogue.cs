/*
 * Shows an options dialogue. ShowBackGround builds the box once, from the items' messages at the
 * portrait side, under the dialogue root, and shows it again on each call. ShowPhoto hands the
 * head ids to the shared DialoguePhoto.
 */
using System.Collections.Generic;

/// <summary>
/// A dialogue that asks the player to pick one of its items (AskUI answers through
/// StoryManager.FinishAction).
/// </summary>
public class AskDialogue : DialogueBase
{
    private List<AskItem> m_AskItems;
    private int[] m_HeadIds;
    private PhotoPos m_HeadPos;

    public AskDialogue(List<AskItem> pAskItems, int[] pHeadIds, PhotoPos pHeadPos)
    {
        m_AskItems = pAskItems;
        m_HeadIds = pHeadIds;
        m_HeadPos = pHeadPos;
    }

    public override void ShowBackGround()
    {
        // Building only once keeps later calls from stacking a second box.
        if (m_cDialogueBackGround == null)
        {
            BackGroundSpec spec = new BackGroundSpec();
            spec.DialogueType = Dialogue.Options;
            spec.Pos = m_HeadPos;
            // Item i becomes button i; DialogueBackGround hides any buttons beyond this count.
            spec.Content = new string[m_AskItems.Count];
            for (int i = 0; i < m_AskItems.Count; i++)
            {
                spec.Content[i] = m_AskItems[i].msg;
            }
            m_cDialogueBackGround = new DialogueBackGround(spec);
            m_cDialogueBackGround.SetRoot(DialogueManager.Instance.GetDialogueObject());
        }
        m_cDialogueBackGround.Show();
    }

    public override void ShowPhoto()
    {
        PhotoSpec spec = new PhotoSpec();
        spec.IdArray = m_HeadIds;
        spec.Pos = m_HeadPos;
        // An empty direct array leaves every portrait unmirrored.
        spec.DirectArray = new int[0];
        DialoguePhoto.GetInstance().SetSpec(spec);
        DialoguePhoto.GetInstance().SetRoot(DialogueManager.Instance.GetDialogueObject());
        DialoguePhoto.GetInstance().Show();
    }
}
