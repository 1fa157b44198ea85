/*
 * On each left mouse release while clicks are allowed, it calls ShowDialogue on the current
 * dialogue if there is one. It then hides the dialogue photo if one exists.
 */
using UnityEngine;

public class DialogueUI : UIBase
{

        void Update()
        {
            if (DialogueManager.Instance.CanClick)
            {
                if (Input.GetMouseButtonUp(0))
                {
                    if(DialogueManager.Instance.CurDialogue != null)
                    {
                        DialogueManager.Instance.CurDialogue.ShowDialogue();
                    }

                    // The photo is hidden on every allowed release, even when no dialogue is
                    // active.
                    DialoguePhoto dialoguePhoto = DialoguePhoto.GetInstance();
                    if (dialoguePhoto != null)
                    {
                        DialoguePhoto.GetInstance().Hide(); 
                    }
                }
            }
        }


}
