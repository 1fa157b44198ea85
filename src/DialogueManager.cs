/*
 * Runs story dialogues through one static instance, and Init must run first to create the Dialogue
 * root under UI Root/Camera and load the hidden StoryBg texture. StartDialogue shows the TalkItem
 * at m_TalkIndex, stores the story, action, list and style, and blocks clicks until SleepOver
 * fires. NextDialogue stops the current item, advances the index and calls StartDialogue again
 * with the stored values; once the list runs out, it reports the action finished. The skip button
 * is loaded on first use and ends the stored story when clicked.
 */
using UnityEngine;
using System.Collections.Generic;

public class DialogueManager : ManagerBase
{
    public static DialogueManager Instance = new DialogueManager();

	public DialogueBase CurDialogue = null;

	

	private List<TalkItem> m_CurTalkItemList = new List<TalkItem>();
    
	//正在进行的对话
	public int CurStoryId = 0;
	public int CurActionId = 0;

    public float CurSleepTime = 0;

	//是否可以点击对话
	public bool CanClick = false;

    //当前对话
	public int m_TalkIndex = 0;

	public GameObject m_gDialogue;

    private UITexture m_Tex;

	public List<AskItem> CurAskItemList = new List<AskItem>();

    private BackGroundStyle m_Style;

    public override void Init()
	{
		m_TalkIndex = 0;

		m_CurTalkItemList = new List<TalkItem>();

		CurStoryId = 0;
		CurActionId = 0;

		m_Style = BackGroundStyle.Style_Long;

		CreateDialogue();
		SetBg();
	}

	//开始对话
	public void StartDialogue(int pStoryId, int pActionId, List<TalkItem> pTalkItemList, BackGroundStyle pStyle)
	{
		// m_TalkIndex persists between calls. With three items, indices 0, 1 and 2 are shown. The
		// NextDialogue after index 2 makes it 3, which takes the else branch, resets the index to
		// 0 and finishes the action.
		if (m_TalkIndex < pTalkItemList.Count)
		{
            DialogueBase dialogue = new NormalDialogue(pTalkItemList[m_TalkIndex]);

            dialogue.ShowDialogue();

            CurStoryId = pStoryId;
            CurActionId = pActionId;
            m_CurTalkItemList = pTalkItemList;
		    m_Style = pStyle;



            CurSleepTime = pTalkItemList[m_TalkIndex].sleepTime;
            // Clicks stay blocked until TimeManager calls SleepOver, which is registered here with
            // the item's sleepTime.
            CanClick = false;
             TimeManager.AddTimeBack(SleepOver, 0, CurSleepTime);

            CurDialogue = dialogue;
		}
		else
		{
			m_TalkIndex = 0;
            
            StoryManager.FinishAction(pStoryId, pActionId);
		}
	}

    //跳到下一个
    public void NextDialogue(params object[] pArgs)
    {
        // Passing false keeps the portrait up between items; CurDialogue must already have been
        // set by a StartDialogue or StartAsk.
        CurDialogue.StopDialogue(false);
        m_TalkIndex ++;
      
        StartDialogue(CurStoryId, CurActionId, m_CurTalkItemList, m_Style);

        if (CurStoryId == 6011)
        {
            UISettleSuccess.DealWithNextStepOfLevel();
        }
    }

    //睡眠结束
    private void SleepOver(object args)
    {
        CanClick = true;

        // SleepOver unregisters itself so it runs once per item.
        TimeManager.RemoveTimeBack(SleepOver);
    }

    //有选择
    public void StartAsk(int pStoryId, int pActId, int[] pHeadIds, PhotoPos pHeadPos, List<AskItem> pAskItemList, BackGroundStyle pStyle, int[] pDirect)
    {
        DialogueBase askDialogue = new AskDialogue(pAskItemList, pHeadIds, pHeadPos);
        askDialogue.ShowDialogue();

        CurAskItemList = pAskItemList;
        CurStoryId = pStoryId;
        CurActionId = pActId;

        CurDialogue = askDialogue;
    }


    //--------------------被调用-------------------------

    public void StopCurrentDialogue(bool canHidePhoto)
    {
        if (CurDialogue != null)
        {
            CurDialogue.StopDialogue(canHidePhoto);
        }
    }

    //创建
    private void CreateDialogue()
    {
        m_gDialogue = new GameObject("Dialogue");
        m_gDialogue.transform.parent = GameObject.Find("UI Root/Camera").transform;
    }

    public GameObject GetDialogueObject()
    {
        return m_gDialogue;
    }

    public void SetBg()
    {
        GameObject obj = GameObject.Instantiate(Resources.Load("StoryBg")) as GameObject;

        obj.transform.parent = GameObject.Find("UI Root/Camera").transform;

        m_Tex = obj.GetComponent<UITexture>();
        // Depth -1 draws the background behind NGUI widgets at depth 0 or above; it stays hidden
        // until ShowBg.
        m_Tex.depth = -1;
        m_Tex.MakePixelPerfect();

        m_Tex.gameObject.SetActive(false);
    }

    //显示背景
    public void ShowBg()
    {
        m_Tex.gameObject.SetActive(true);
    }

    //隐藏背景
    public void HideBg()
    {
        m_Tex.gameObject.SetActive(false);
    }

    #region skip按钮
    GameObject m_SkipButton;

    private int m_SkipStoryId;

    private void LoadSkipButton()
    {
        m_SkipButton = GameObject.Instantiate(Resources.Load("UI/Plot/SkipButton"))as GameObject;
        
        // Parenting comes before setting local position and scale, so both apply relative to the
        // camera.
        ResetParent();              //设置父类
        m_SkipButton.transform.localPosition = Vector3.zero;
        m_SkipButton.transform.localScale = Vector3.one;

        SkipLan s = m_SkipButton.AddComponent<SkipLan>();
        s.Label = m_SkipButton.transform.GetComponentInChildren<UILabel>();

        UIButton button = m_SkipButton.GetComponent<UIButton>();
        if (button)
        {
            EventDelegate.Add(button.onClick, () => { SkipOnClick(); });
        }
    }

    /// <summary>
    /// 设置按钮的父类
    /// </summary>
    private void ResetParent(params object[] pArgs)
    {
        GameObject _uiRoot = GameObject.Find("UI Root");
        if(_uiRoot != null)
        {
            Transform _uiTransform = _uiRoot.transform.Find("Camera");
            if (_uiTransform != null)
            {
                m_SkipButton.transform.parent = _uiTransform;
            }
            else
            {
                Debug.LogError("Unity3d:_uiTransform is null");
            }
        }
        else
        {
            // UI Root is not there yet, so this method registers itself with TimeManager again to
            // retry.
            TimeManager.AddTimeBack(ResetParent, 0, 1);
        }
    }

    public void ShowSkipButton(int storyId)
    {
        // Later calls only reactivate the loaded button. Either way the story id is stored, so a
        // click ends that story.
        if (m_SkipButton)
        {
            m_SkipButton.SetActive(true);
        }
        else
        {
            LoadSkipButton();
        }
        m_SkipStoryId = storyId;
    }

    public void HideSkipButton()
    {
        if (m_SkipButton)
        {
            m_SkipButton.SetActive(false);
        }
    }

    public void SkipOnClick()
    {
      HideSkipButton();

      StoryManager.OverStory(m_SkipStoryId);
    }
    #endregion
}
