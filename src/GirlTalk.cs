/*
 * Shows a speech bubble with a random line from m_Talk, either when Head is tapped or from the
 * repeating timer that StartTalk sets up. Init must run first: it caches the label's parent as the
 * bubble, hides it and hooks the tap. The click flag gates Talk, so a new line only appears after
 * Hide, scheduled one second later, has cleared the bubble; calls in between are ignored.
 */
using System;
using UnityEngine;
public class GirlTalk : MonoBehaviour
{
    public string[] m_Talk;
    public UILabel m_Label;
    public GameObject Head;
    private int m_Index;
    private PropBirthMgr m_Timer;
    private GameObject m_Back;
    private int m_State;

    private bool click = true;

    public void Init()
    {
        m_Index = 0;
        m_Back = m_Label.transform.parent.gameObject;
        SetBackActive(false);

        UIEventListener.Get(Head).onClick += Talk;
    }

    /// <summary>
    /// 开始对话
    /// </summary>
    /// <param name="pStartTime">对话前停顿时间</param>
    public void StartTalk(float pStartTime = 0)
    {
        // This invokes "AutoTalk" by name every 3 seconds, which calls Talk without a tapped object.
        InvokeRepeating("AutoTalk", pStartTime, 3);
    }

    private void AutoTalk()
    {
        Talk(null);
    }

    private void Talk(GameObject obj)
    {
        if (click)
        {
            click = false;
            // Random.Range with ints excludes the upper bound, so the index covers every line.
            int ran = UnityEngine.Random.Range(0, m_Talk.Length);
            SetBackActive(true);
            m_Label.text = m_Talk[ran];
            Invoke("Hide", 1);
        }
    }

    private void DoTalk()
    {
        if (m_Index < m_Talk.Length)
        {
            m_Label.text = m_Talk[m_Index];
            m_Index = m_Index + 1;
        }
        else
        {
            m_Index = 0;
        }
    }

    private void Hide()
    {
        click = true;
        m_Back.SetActive(false);
    }

    private void SetBackActive(bool pArg)
    {
        m_Back.SetActive(pArg);
    }

    public void StopTalk()
    {
        m_State = 1;
        CancelInvoke("AutoTalk");
    }
}
