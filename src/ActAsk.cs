/*
 * Builds a question step from XML: each "ask" child becomes an AskItem holding its index,
 * localized text and follow-up story id. Entry hands the heads, items, style and directions to
 * DialogueManager together with the story id and action index. A chosen index passed to TryFinish
 * is stored, and DoFinish then activates the follow-up story of that item.
 */
using UnityEngine;
using System;
using System.Xml;
using System.Collections.Generic;

public class AskItem
{
    public int askId;

    public string msg;//向npc说的话
    public int nextStoryId;

    public AskItem(int pAskId,XmlNode pNode)
    {
        this.askId = pAskId;

        this.msg = ToolDispose.GetLangMsg(XMLManager.GetNodeText(pNode, "msg", string.Empty));
        // Defaults to 0, which means no follow-up, because DoFinish only activates ids above 0.
        nextStoryId = CsvDispose.StringToInt(XMLManager.GetNodeText(pNode, "nextStoryId", string.Empty), 0);
    }

}

public class ActAsk : ActionBase
{
    private int[] m_HeadIds;
    private PhotoPos m_HeadPoint;
    private List<AskItem> m_AskItemList;
    private BackGroundStyle m_Style;

    private int[] m_Direct;
    private int m_ItemIndex = -1;
    public ActAsk(int pStoryId, int pIndex,XmlNode pNode)
    {
        this.m_AskItemList = new List<AskItem>();

        m_HeadIds = CsvDispose.StringToInts(XMLManager.GetNodeText(pNode, "headId", string.Empty), ';');
        m_HeadPoint = (PhotoPos)CsvDispose.StringToInt(XMLManager.GetNodeText(pNode, "headPoint", string.Empty), 0);
        m_Style = (BackGroundStyle)CsvDispose.StringToInt(XMLManager.GetNodeText(pNode, "style", string.Empty), 0);
        m_Direct = CsvDispose.StringToInts(XMLManager.GetNodeText(pNode, "direct", string.Empty), ';');

        XmlNodeList list = pNode.SelectNodes("ask");

        // Starts at -1 so the first ask node gets id 0; three ask nodes get ids 0, 1 and 2,
        // matching their list positions, which TryFinish relies on.
        int index = -1;
        foreach (XmlNode tmpNode in list)
        {
            index++;
            AskItem tmpItem = new AskItem(index, tmpNode);
            this.m_AskItemList.Add(tmpItem);
        }
    }

    public override void EntryAction()
    {
        base.EntryAction();

        DialogueManager.Instance.StartAsk(storyId, actionIndex, m_HeadIds, m_HeadPoint, m_AskItemList, m_Style,m_Direct);
    }

    /// <summary>
    /// Always reports success; an out-of-range value such as 5 with three items leaves m_ItemIndex
    /// unchanged, so DoFinish then activates nothing.
    /// </summary>
    public override bool TryFinish(int pValue)
    {
        if (pValue >= 0 && pValue < m_AskItemList.Count)
        {
            m_ItemIndex = pValue;
        }
        return true;
    }

    public override void DoFinish()
    {
        if(m_ItemIndex<=-1)
        {
            return;
        }

        AskItem tmpItem = m_AskItemList[m_ItemIndex];
        if (tmpItem.nextStoryId >0)
        {
            StoryManager.ActiveStory(tmpItem.nextStoryId);
        }
        // Reset so a second DoFinish without a new choice does nothing.
        m_ItemIndex = -1;
    }
}
