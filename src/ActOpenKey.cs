/*
 * Unlocks the features listed in the story action's OpenKey array, then finishes immediately.
 */
using UnityEngine;

public class ActOpenKey : ActionBase
{
    public ActOpenKey(int pStoryId, int pIndex, StoryAction pStoryAction, ActionType pActionType)
    {
        Init(pStoryId, pIndex, pStoryAction, pActionType);
    }

    public override void EntryAction()
    {
        base.EntryAction();

        int[] arr = m_StoryAction.OpenKey;
        for (int i = 0; i < arr.Length; i++)
        {
       
            DoOpenKey(arr[i]);
        }
      
        FinishAction();
    }

    private void DoOpenKey(int pKey)
    {
        // Keys map 1 to Girls, 2 to Unlimit and 3 to JinJi; any other value is ignored, so [1, 3,
        // 7] unlocks just Girls and JinJi.
        switch (pKey)
        {
            case 1:
                EntryLockManager.instance.Unlock(FuncType.Girls);
                break;
            case 2:
                EntryLockManager.instance.Unlock(FuncType.Unlimit);
                break;
            case 3:
                EntryLockManager.instance.Unlock(FuncType.JinJi);
                break;
        }
    }
}
