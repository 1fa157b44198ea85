/*
 * Places an unlock-girl head in a level. The constructor reads the girl's start time, talk lines
 * and head texture name from the UnlockGirl table, instantiates the UnlockGirl prefab under the
 * given level transform, and sets up the GirlTalk on the prefab's Back/Label with the lines, label
 * and head. The constructor's order matters: Sethead needs m_GirlName from SetTalks, and SetTalk
 * needs the label and head found by AddHeadInLev.
 */
using System;
using UnityEngine;

public class UnLockGirlTip
{
    private Transform m_LevTransform;
    private String[] m_Talks;
    private String m_GirlName;
    private int m_GirlId;
    private UILabel m_UnlockGirlLabel;
    private GirlTalk m_GirlTalk;
    private float m_StartTime;
    private GameObject m_Head;

    public UnLockGirlTip(int pGirlId, Transform plevTransform)
    {
        m_GirlId = pGirlId;
        m_StartTime = CsvTable<UnlockGirl>.GetRow(m_GirlId).StartTime;
        m_LevTransform = plevTransform;
        SetTalks();
        AddHeadInLev();
        SetTalk();
    }

    /// <summary>
    /// 设置针对话内容
    /// </summary>
    private void SetTalk()
    {
        // If the label object carries no GirlTalk, nothing is set up.
        GirlTalk girlTalk = m_UnlockGirlLabel.GetComponent<GirlTalk>();
        if (girlTalk)
        {
            girlTalk.m_Talk = m_Talks;
            girlTalk.m_Label = m_UnlockGirlLabel;
            girlTalk.Head = m_Head;
            girlTalk.Init();
        }
    }

    /// <summary>
    /// 头像加入关卡场景中
    /// </summary>
    private void AddHeadInLev()
    {
        GameObject _head = UnityEngine.Object.Instantiate(Resources.Load("UnlockGirl/UnlockGirl")) as GameObject;
        _head.transform.parent = m_LevTransform;
        // Reset after parenting so the prefab sits at the level transform's origin at its own
        // scale.
        _head.transform.localPosition = Vector3.zero;
        _head.transform.localScale = Vector3.one;

        FindLabel(_head.transform);
        Sethead(_head.transform);
    }

    /// <summary>
    /// 初始化女郎对话内容
    /// </summary>
    private void SetTalks()
    {
        m_Talks = CsvTable<UnlockGirl>.GetRow(m_GirlId).Talk;
        m_GirlName = CsvTable<UnlockGirl>.GetRow(m_GirlId).Head;
    }

    /// <summary>
    /// 设置头像
    /// </summary>
    /// <param name="pTrans"></param>
    private void Sethead(Transform pTrans)
    {
        Transform head = pTrans.FindChild("Head");
        if (head)
        {
            m_Head = head.gameObject;
            UITexture tex = head.GetComponent<UITexture>();
            if (tex)
            {
                tex.mainTexture = Resources.Load("UnlockGirl/" + m_GirlName) as Texture2D;
            }
        }
    }

    /// <summary>
    /// 找到对话框中的label组件
    /// </summary>
    /// <param name="pTrans"></param>
    private void FindLabel(Transform pTrans)
    {
        // GirlTalk.Init uses this label's parent as its bubble, so Back is the part it shows and
        // hides.
        Transform lab = pTrans.FindChild("Back/Label");
        if (lab)
        {
            m_UnlockGirlLabel = lab.GetComponent<UILabel>();
        }
    }
}
