/*
 * Reads a localized title and intro, plus car, prop and prop count ids that each default to 0,
 * from XML. It finishes immediately on entry, so these values are only available through the
 * properties.
 */
using UnityEngine;
using System.Xml;

public class ActTrial : ActionBase
{
    public ActTrial(int pStoryId, int pIndex,XmlNode pNode)
    {
        title = ToolDispose.GetLangMsg(XMLManager.GetStr(pNode, "title", string.Empty));
        intro = ToolDispose.GetLangMsg(XMLManager.GetStr(pNode, "intro", string.Empty));
        carID = XMLManager.GetInt(pNode,"carID",0);
        propID = XMLManager.GetInt(pNode, "propID",0);
        propCount = XMLManager.GetInt(pNode, "propCount",0);
    }

    public string title { get; private set; }
    public string intro { get; private set; }

    public int carID { get; private set; }

    public int propID { get; private set; }

    public int propCount { get; private set; }



    public override void EntryAction()
    {
        base.EntryAction();        
        StoryManager.FinishAction(storyId, actionIndex, 0);
    }
}
