/*
 * Finishes only when RemainTime is called with a value exactly equal to the configured remainTime;
 * with 10, a call with 9.5 is ignored.
 */
using UnityEngine;

using System.Xml;
public class ActRemainTime : ActionBase
{
    private float remainTime;
    public ActRemainTime(int pStoryId, int pIndex,XmlNode pNode)
    {
        remainTime = XMLManager.GetFloat(pNode, "remainTime", 0);
    }

    public override void RemainTime(float pTime)
    {
        if(remainTime!=pTime)
        {
            return;
        }

        FinishAction();
    }
}
