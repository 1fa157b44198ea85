/*
 * Plays a sequence of animations on a CG object and finishes the step when that sequence ends. The
 * "anis" string is parsed into AniData entries. These are wrapped, with the object's model and
 * three empty event handles, in a CgAnimInfo, which a CgAnim plays, and its end callback calls
 * FinishPlay.
 */
using UnityEngine;

using System.Xml;
public class AniData
{
    public float animTime;
    public CgAnimType cgAnimType;
    public float Speed;
}
public class ActPlayAni : ActionBase
{
    private string m_CGObjId;
    private string m_AniStr;

    public ActPlayAni(int pStoryId, int pIndex, XmlNode pNode)
    {
        this.m_CGObjId = XMLManager.GetStr(pNode, "cgObjId", string.Empty);
        this.m_AniStr = XMLManager.GetStr(pNode, "anis", string.Empty);
    }

    public ActPlayAni(int pStoryId, int pIndex, StoryAction pStoryAction, ActionType pActionType)
    {
        Init(pStoryId, pIndex, pStoryAction, pActionType);
        m_AniStr = pStoryAction.PlayAni;
    }

    public override void EntryAction()
    {
        base.EntryAction();

        CgEventHandle[] tmpHandle = new CgEventHandle[3];
        for (int i = 0; i < tmpHandle.Length; i++)
        {
            tmpHandle[i] = null;
        }

        if(this.GetCgObject()==null)
        {
            Debug.LogError("cgObject is null of " + m_CGObjId);
            // With no object the step logs an error and never finishes.
            return;
        }

        CgAnimInfo aniInfo = new CgAnimInfo(this.GetCgObject().m_CgOjbMod, GetAniData(), tmpHandle);
        TimerEndHandle tmpEndHandle = new TimerEndHandle(FinishPlay);
        CgAnim anim = new CgAnim(aniInfo, tmpEndHandle);
        anim.Play();
    }

    public CgObject GetCgObject()
    {
        CgObject tmpCgObj = CGManager.GetCGObject(m_CGObjId);
        return tmpCgObj;
    }

    /// <summary>
    /// Each ';'-separated entry needs three ':'-separated parts: type, time and speed.
    /// "2:1.5:1;3:0.5:2" gives two entries, type 2 with time 1.5 at speed 1 and type 3 with time
    /// 0.5 at speed 2, while an empty string gives an empty array.
    /// </summary>
    public AniData [] GetAniData()
    {
        if(string.IsNullOrEmpty(m_AniStr))
        {
            return new AniData[0];
        }

        string[] tmpArr = m_AniStr.Split(';');
        AniData[] resultData = new AniData[tmpArr.Length];
        for(int j=0;j<tmpArr.Length;j++)
        {
            string[] tmpArr2 = tmpArr[j].Split(':');
            AniData tmpData = new AniData();

            tmpData.cgAnimType = (CgAnimType)CsvDispose.StringToInt(tmpArr2[0], 0);
            tmpData.animTime = CsvDispose.StringToFloat(tmpArr2[1], 0);
            tmpData.Speed = CsvDispose.StringToFloat(tmpArr2[2], 0);

            resultData[j] = tmpData;
        }
        return resultData;
    }
    
    private void FinishPlay(params object[] pArgs)
    {
        StoryManager.FinishAction(this, 0);
    }
}
