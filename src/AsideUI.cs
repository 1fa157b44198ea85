/*
 * Moves on to the next line of the current dialogue on each left mouse release, but only while the
 * dialogue manager allows clicks and a dialogue is active.
 */
using UnityEngine;

public class AsideUI : UIBase
{
        void Update()
        {
            if (DialogueManager.Instance.CanClick)
            {
                if (Input.GetMouseButtonUp(0))
                {
                    if (DialogueManager.Instance.CurDialogue != null)
                    {
                        DialogueManager.Instance.NextDialogue();
                    }
                }
            }
        }
}
