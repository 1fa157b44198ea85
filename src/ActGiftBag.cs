/*
 * Holds a localized title and intro plus a pack car id read from XML, and finishes the moment it
 * is entered, so these values are only exposed as properties.
 */
using UnityEngine;
using System.Xml;
public class ActGiftBag : ActionBase
{
    public ActGiftBag(int pStoryId, int pIndex,XmlNode pNode)
    {
        title = ToolDispose.GetLangMsg(XMLManager.GetStr(pNode, "title", string.Empty));
        intro = ToolDispose.GetLangMsg(XMLManager.GetStr(pNode, "intro", string.Empty));
        packCarId = XMLManager.GetInt(pNode, "packCarId", 0); 
        
    }
    public string title { get; private set; }
    public string intro { get; private set; }
    public int packCarId { get; private set; }
    
    public override void EntryAction()
    {
        base.EntryAction();
        StoryManager.FinishAction(storyId,actionIndex, 0);
    }
}
