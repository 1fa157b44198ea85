/*
 * Answers a two-choice question. Each button finishes the current story action with the ask id of
 * the chosen answer.
 */
using UnityEngine;

public class AskUI : UIBase 
{
    public UIButton[] AskBtn = new UIButton[2];
        void Awake()
        {
        }

        public  void Select_One()
        {
            StoryManager.FinishAction(DialogueManager.Instance.CurStoryId, DialogueManager.Instance.CurActionId, DialogueManager.Instance.CurAskItemList[0].askId);
        }

        public  void Select_Two()
        {
            // When only one answer exists, the second button falls back to index 0, so both
            // buttons give the same answer.
            int index = DialogueManager.Instance.CurAskItemList.Count > 1 ? 1 : 0;
            StoryManager.FinishAction(DialogueManager.Instance.CurStoryId, DialogueManager.Instance.CurActionId, DialogueManager.Instance.CurAskItemList[index].askId);
        }
}
