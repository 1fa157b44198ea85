/*
 * Shows the fade overlay at the XML alpha, or hides it when alpha is 0 or below (also the default
 * when missing), then finishes immediately.
 */
using UnityEngine;

using System.Xml;
public class ActBackScene : ActionBase
{
    private float m_Alpha;
    public ActBackScene(int pStoryId, int pIndex, XmlNode pNode)
    {
        m_Alpha = XMLManager.GetFloat(pNode, "alpha", 0);
    }

    public override void EntryAction()
    {
        base.EntryAction();

        if (m_Alpha <= 0)
        {
            FadeManager.HitFadeObj();
        }
        else
        {
            FadeManager.ShowFadeObj(m_Alpha);
        }
        FinishAction();
    }
}
