/*
 * Reads a prop list and flash settings from XML, then finishes immediately on entry.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;





public class ActCreateProp : ActionBase
{
    public List<int[]> propList;
    public float flashTime;
    public float flashMax;
    public float flashSpeed;


    public ActCreateProp(int pStoryId, int pIndex,XmlNode pNode)
    {
        propList = new List<int[]>();
        flashTime = XMLManager.GetFloat(pNode, "flashTime", 0);
        // flashMax and flashSpeed default to 1, and flashTime to 0, when their keys are missing.
        flashMax = XMLManager.GetFloat(pNode, "flashMax", 1);
        flashSpeed = XMLManager.GetFloat(pNode, "flashSpeed", 1);

        // propData is ';'-separated groups of ':'-separated integers, so "1:2;3:4" becomes the
        // arrays [1,2] and [3,4] in propList.
        string tmpStr = XMLManager.GetStr(pNode, "propData", string.Empty);
        string [] tmparr = tmpStr.Split(';');
        for (int i = 0; i < tmparr.Length;i++ )
        {
            propList.Add(CsvDispose.StringToInts(tmparr[i], ':'));
        }
    }
    
    public override void EntryAction()
    {
        if(PlayerManager.GetPlayer() != null)
        {
            float nowP = PlayerManager.GetPlayer().GetPosition();
            int nowD = (int)PlayerManager.GetPlayer().GetHorLen();
            
            foreach(int[] dat in propList)
            {
            }
        }

        // Reached whether or not a player exists, so the step always completes on entry.
        FinishAction();
    }
}
