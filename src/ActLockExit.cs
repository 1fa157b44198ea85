/*
 * Passes an isLock flag, true only when the XML value is exactly 1, to the pause menu's
 * DisableQuit and finishes immediately.
 */
using UnityEngine;
using System.Xml;
public class ActLockExit : ActionBase
{
    bool isLock;
    public ActLockExit(int pStoryId, int pIndex,XmlNode pNode)
    {
        isLock = (XMLManager.GetInt(pNode, "isLock", 0) == 1)?true:false;
    }

    public override void EntryAction()
    {
        UIManager.GetUI<PauseMenu>(true).DisableQuit(isLock);
        FinishAction();
    }
}
