/*
 * Row view for the friend assist-run invite board. Load fills the base row, then shows the invite
 * button and dark background for friends who have not played, or the bonus message and its cost
 * for those who have. The static selectId holds the chosen row's number across all bars, so
 * highlighting survives reloads and re-enables. OnSelect toggles that choice, clears every
 * sibling's highlight first, and publishes an AssistRun to BillBoardGlobal or clears it. The
 * invite button adds the friend's bid to BillBoardGlobal's invite list.
 */
using UnityEngine;

public class InviteBar : BoardBarBase
{
    const int Invite = 1;
    const int AddFriend = 2;

	public Cost cost;
	public UILabel lbMsg;
	public InviteBoardData data;
	public UISprite darkBg;
	public UIButton inviteBtn;
	public UISprite normalBg;
	public bool selected;
    private string NormalBack = "RenWuXinXi1";
    private string HignLightBack = "RenWuXinXi2";

    private const string NextInviteFormat = "第二次邀请分数加成5%";
    private const string InvitingFormat = "本次邀请分数加成5%";

    /// <summary>
    /// After Load this holds the same reference as data; the click handler reads this one.
    /// </summary>
    private InviteBoardData barData;
    private void Start()
    {
        // The click handler is bound once here, while Load runs on every data refresh.
        UIEventListener.Get(inviteBtn.gameObject).onClick = InviteBtnEvent;
    }
    /// <summary>
    /// -1 means no bar is selected; otherwise it is the int form of the selected row's no.
    /// </summary>
    public static int selectId = -1;
	public override void Load(string playerID, BoardDataBase data)
	{
        // This rebinds the EndlessItem select callback on every Load, so an EndlessItem must sit
        // on the same GameObject.
        BindDelegate();
		base.Load(playerID,data);

		// Load must be given InviteBoardData; any other type casts to null and the next lines
		// throw.
		var tdata = data as InviteBoardData;
        barData = tdata;
		this.data = tdata;
		lbScore.text = tdata.zhanLi.ToString();
		bool f = tdata.isFriend;
		
        SetSelect();
        lbMsg.gameObject.SetActive(f);
        if (tdata.isPlay)
        {
            // data.no must parse as an int here, since it keys the friend rank lookup.
            InitAssisRun_percent(int.Parse(data.no));
            darkBg.gameObject.SetActive(false);
            inviteBtn.gameObject.SetActive(false);
            lbMsg.gameObject.SetActive(true);
        }
        else
        {
            darkBg.gameObject.SetActive(true);
            inviteBtn.gameObject.SetActive(true);
            lbMsg.gameObject.SetActive(false); 
            normalBg.spriteName = NormalBack;
        }
	}

    void OnEnable()
    {
        // On re-enable, the selected bar re-reads its message and cost from the saved invite
        // count.
        if (selectId != -1)
        {
            if (data != null && data.no == selectId.ToString())
            {
                InitAssisRun_percent(selectId);
            }
           
        }
    }

    private void BindDelegate()
    {
        this.GetComponent<EndlessItem>().select = OnSelect;
    }

	public void RefleshCost()
	{
	}
	//加载助跑信息
	private void InitAssisRun_percent(int id)
	{
      
        if (data != null)
		{
			NetDataSave netSave = Save.GetNetData();
            // The row number maps to an index into unLimit_assisRunCount. A count above 1 shows
            // the second-invite text with a Diamond cost of 1000. A count of 1 or 0 shows the
            // current-invite text with a Coin cost of 1000.
            int index =  netSave.Get_friendRank_index(id);
            int inviteTime = netSave.unLimit_assisRunCount[index];
            if (inviteTime > 1)
            {
                lbMsg.text = NextInviteFormat;
                cost.Show(MoneyType.Diamond, 1000, true);

            }
            else
            {
                lbMsg.text = InvitingFormat;
                cost.Show(MoneyType.Coin, 1000, true);
            }
			
		}
	}
    public void OnInvite()
    {
    }
    public void OnAddFriend()
    {
    }
    void Update()
    {
    }
    void InviteBtnEvent(GameObject go)
    {

        Debug.Log("邀请好友。。。。。。" + barData.friendBid);
        // When CheckInviteBid returns false, the fixed invite reward is granted; otherwise only a
        // sent-request dialog appears. In both cases the bid is then added to the invite list.
        if (!Save.GetNetData().CheckInviteBid(barData.friendBid))
        {
            UIGlobal.OwnPropDirect(1002000, 250, true, "邀请好友奖励");
        }
        else {
            UIManager.GetUI<UIDialog>(true).Show("确定", string.Empty,
             "请求已经发送", null, null);
        }
        BillBoardGlobal.GetInstance().AddInviteFriendList(barData.friendBid);
    }

    public void OnSelect()
	{
        // Rows whose friend has not played cannot be selected.
        if (!data.isPlay)
        {
            return;
        }

        // Clicking the selected row deselects it and clears the shared assist info.
        if (selected)
        {
            BillBoardGlobal.GetInstance().SetAssiRunInfo(null);
            normalBg.spriteName = NormalBack;
            InviteBar.selectId = -1;
            selected = false;
        }
        else
        {
            // This resets the highlight on every InviteBar under the same parent, including this
            // one, and clears selectId and the assist info before the new selection is set.
            SetTogglesDefault();
           
            AssistRun assi = new AssistRun();
            assi.assistPercent = data.GetAssistRunPercent();
            assi.playerInfo = data.playerInfo;
            BillBoardGlobal.GetInstance().SetAssiRunInfo(assi);
            // Each selection adds to the saved assist count for this row number, which
            // InitAssisRun_percent later reads to pick the cost.
            Save.GetNetData().Add_unlimit_assits_count(int.Parse(data.no));
            normalBg.spriteName = HignLightBack;
            InviteBar.selectId = int.Parse(data.no);
            selected = true;
        }
	}
    private void SetSelect()
    {
        // With no selection, the background keeps its current sprite; only Load's unplayed branch
        // resets it to normal.
        if (selectId != -1)
        {

            if (data != null && data.no == selectId.ToString())
            {
                normalBg.spriteName = HignLightBack;
            }
            else
            {
                normalBg.spriteName = NormalBack;
            }


        }
    }
    private void SetTogglesDefault()
    {
        BillBoardGlobal.GetInstance().SetAssiRunInfo(null);
        // The bar must have a parent, since siblings are found through it.
        GameObject bar_root = gameObject.transform.parent.gameObject;
        InviteBar[] task = bar_root.GetComponentsInChildren<InviteBar>();
        for (int i = 0; i < task.Length; i++)
        {
            task[i].normalBg.spriteName = NormalBack;
            task[i].selected = false;
        }
        selectId = -1;
    }
}
