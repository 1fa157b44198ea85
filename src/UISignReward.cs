/*
 * Builds and drives the seven-day sign-in grid. UISignReward.Load adds one UISignGrid under each
 * child of group, filled from the SignReward row for day 1, 2 and so on. Check marks earlier days
 * as claimed and makes today's cell clickable only when a claim is allowed. A click on that cell
 * reaches Geted, which records the claim, grants the prop with any VIP bonus, shows a popup and
 * raises geted. Check sets the shared day index that all later steps use, so it must run before
 * any claim.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// 签到奖励控制 
/// </summary>
public class UISignGrid : MonoBehaviour
{
    /// <summary>
    /// The cell's day number; GetSignBonus and ShowVipSigns also use it as the SignReward row key.
    /// </summary>
    public int id;

    GameObject ok;//已领取状态
    GameObject keLingQu;
    UIEventListener listener;

    public event Action<int> clicked;//点击事件
    UISprite mask;
    UISprite back;
    //button - sprite.enabled  -- 只处理背景的情况
    public void Load(int id, int day, Img imgData, string des, float scale = 1f)
    {
        this.id = id;

        //获取到组件集合
        Transform trans = transform;

        //物品图标
        UISprite icon = trans.FindChildWidget<UISprite>("Light/Img");

        // Both state markers start hidden; Geted and OnHighlight switch them later.
        ok = transform.FindChild("YiLingQu").gameObject;//已领取
        keLingQu = transform.FindChild("KeLingQu").gameObject;//可領取--灰色底的按钮

        //隐藏状态
        ok.SetActive(false);
        keLingQu.SetActive(false);

        //可领取与不可领取状态
        icon.spriteName = imgData.Name;

        // When no atlas is found, the icon keeps the atlas it already had.
        UIAtlas atlas = UIGlobal.GetAltas(imgData.Altas);
        if (atlas != null)
        {
            icon.atlas = atlas;
        }

        mask = trans.FindChildWidget<UISprite>("Mask");//遮罩

        icon.MakePixelPerfect(scale);

        //day
        UILabel dayLable = trans.FindChildWidget<UILabel>("Light/Title/Day");//天数
        dayLable.text = string.Format("第{0}天", day);
        //msg
        UILabel msg = trans.FindChildWidget<UILabel>("Light/Description");//内容
        msg.text = des;
    }


    /// <summary>
    /// 设置可领取状态
    /// </summary>
    /// <param name="value"></param>
    public void Geted(bool value)
    {
        //已领取便利贴
        ok.SetActive(value);
        // The mask dims a claimed cell together with the claimed badge.
        mask.cachedGameObject.SetActive(value);
    }


    /// <summary>
    /// 设置今日物品高亮 
    /// </summary>
    /// <param name="value"></param>
    public void OnHighlight(bool value)
    {
        if (value)
        {
            // UIEventListener.Get adds the listener component when the object has none.
            listener = UIEventListener.Get(gameObject);
            // Each highlight replaces the click handler on the listener, so one tap fires
            // clicked once.
            listener.onClick = (obj) =>
            {
                if (clicked != null)
                {
                    clicked(id);
                }
            };
        }
        else //不可能会有并发问题
        {
            // Destroying the listener component takes its click handler with it, at the end of the
            // frame.
            Destroy(listener);
            listener = null;//注意这里的删除 实际是没有删除掉的回调方法
        }
        //领取过按钮
        keLingQu.SetActive(value);
        // A highlighted cell is claimable: the claim button shows, and the badge and mask are
        // hidden. Unhighlighting does the opposite, so Check with getEnable false shows today as
        // already claimed.
        Geted(!value);
    }

}
public class UISignReward : MonoBehaviour
{
    /// <summary>
    /// constant
    /// </summary>
    public const int Week = 7;

    public GameObject prefab;//签到格子

    private UISignGrid[] grids;//跳转的格子 

    public Transform group;//预制组

    private int day;//当日签到日期

    public GameObject vipSignPrefab;//vip标记 

    public bool isGetEnable { get; private set; }

    public event Action geted;
    //构造--控件初始化--默认预制格式的格子
    public void Load()
    {
        //动态初始化
        Dictionary<int, SignReward> datas = CsvTable<SignReward>.GetTable();//签到数据表
        // There is one cell per child of group. A table with no row for a cell's day number throws
        // KeyNotFoundException at datas[day].
        int childCount = group.childCount;//子对象个数
        grids = new UISignGrid[childCount];
        for (int i = 0; i < grids.Length; i++)
        {
            GameObject tmpObj = group.GetChild(i).gameObject;
            int day = i + 1;


            //签到表格
            GameObject go = NGUITools.AddChild(tmpObj, prefab);
            UISignGrid item = go.GetComponent<UISignGrid>();
            //道具属性
            SignReward data = datas[day];
            Img img = CsvTable<Img>.GetRow(data.ImgID);
            //获取描述
            string des = GetDescription(data.PropID, data.Count);
            // id and day get the same value, so a cell's id is its day number.
            item.Load(day, day, img, des, data.Scale);
            //该签到
            item.Geted(false);

            // Every cell shares this handler, but only a highlighted cell has a click listener.
            item.clicked += Geted;//注意对应关系

            grids[i] = item;
        }
    }

    /// <summary>
    /// 是否可以领取奖励 
    /// </summary>
    /// <param name="seq"></param>
    public void Check(int seq, bool getEnable)
    {
        // Turns the 1-based day into an index. Example: seq 3 gives index 2, so cells 0 and 1 show
        // as claimed. A seq of 0, or one above the cell count, throws at grids[day].
        day = seq - 1; //得到今日索引

        for (int i = 0; i < grids.Length; i++) {
            bool geted = i < day;
            grids[i].Geted(geted);
        }

        //最后执行 每天只能点击一次
        isGetEnable = getEnable;
        // This runs after the loop because OnHighlight overrides the claimed state that the loop
        // set for today's cell.
        grids[day].OnHighlight(isGetEnable);
    }

    private string GetDescription(int propId, int count)
    {
        //格子显示的只是道具
        string des = string.Format("x {0}", count);
        return des;
    }


    /// <summary>
    /// 签到被点击
    /// </summary>
    /// <param name="id"></param>
    public void Geted(int id)
    {
        AudioManager.Instance.PlayAudio(221);
        //客户端直接获取 
        GetRewardSuccessNative();
        // GetRewardSuccessNative sets curDay first; the date stamp and claim count follow, and
        // SaveData persists them together.
        UpdateGetTime();
        Save.SaveData();
    }
    /// <summary>
    /// ToShortDateString uses the current culture, and UILogin parses the value back with
    /// Convert.ToDateTime in that same culture.
    /// </summary>
    private void UpdateGetTime()
    {
        //更新本地保存记录
        Save.GetLoginData().lastQuit = System.DateTime.Now.ToShortDateString();
        Save.GetLoginData().Update();
    }
    /// <summary>
    /// 客户端直接获取 
    /// </summary>
    public void GetRewardSuccessNative()
    {
        RewardGetResponce login = LoginRewardGlobal.instance.loginReward;
        login.get = false;
        LoginRewardGlobal.instance.loginReward = login;
        // The claimed day becomes the saved curDay, to which UpdateLoginReward adds 1 on a later
        // day.
        Save.GetLoginData().curDay = login.day;

        //签到走这 领取成功
        GetRewardSuccess();
    }

    /// <summary>
    /// On success the shared reward is marked claimed and its day goes up by one before
    /// GetRewardSuccess. On failure a dialog is shown.
    /// </summary>
    private void Post_reward_call_back(httpReponceCode code, string obj)
    {
        if (code == httpReponceCode.success) {
            Debug.Log("奖励领取成功");
            //领取成功：每日签到领取（D21每日签到必須要签一周，不能跳签到）

            RewardGetResponce response_reward_1 = LoginRewardGlobal.instance.loginReward;

            response_reward_1.get = false;
            response_reward_1.day++;
            GetRewardSuccess();
        }
        else {
            UIManager.GetUI<UIDialog>(true).
            Show("确定", string.Empty, "登陆奖励领取失败，请保证网络顺畅！", null, null);
        }
    }

    //领取成功
    private void GetRewardSuccess()
    {
        // Cleared first, so the cell cannot be claimed again while the popup is open.
        isGetEnable = false;
        //领取成功
        UIseLoader.SendTongJi("DengLuJiangLi");
        UISignGrid sign = grids[day];
        sign.OnHighlight(false);
        sign.Geted(true);

        GetSignBonus();

        if (geted != null)
            geted();
    }

    /// <summary>
    /// 获得签到奖励
    /// </summary>
    private void GetSignBonus()
    {
        //每日签到都是给道具 根据id 
        SignReward data = CsvTable<SignReward>.GetRow(grids[day].id);
        Prop prop = CsvTable<Prop>.GetRow(data.PropID);
        PropType type = (PropType)prop.Type;

        //VIP奖励加成
        float times = VipSystem.instance.bonusTimes;
        //额外VIP奖励
        int bonus = 0;
        if (data.IsVipEnable)
        {
            // The row is found by the cell id, which is its day number. Example: a Count of 10 and
            // a bonusTimes of 1.5 give FloorToInt(5) = 5, so 15 items; a bonusTimes of 1 gives no
            // bonus.
            bonus = Mathf.FloorToInt(data.Count * (times - 1));
        }
        int count = data.Count + bonus;
        UIGlobal.OwnPropDirect(data.PropID, count, false, "每日签到奖励");
        PopupControl.instance.PopOut();

        //使用新的UI提示
        UISinglePopup pop = UIManager.GetUI<UISinglePopup>(true);
        string des = string.Empty;
        // Without a bonus the popup shows the base count. With a bonus it shows the summed count
        // with a VIP tag.
        if (bonus <= 0)
        {
            des = string.Format("X{0}", data.Count);
        }
        else
        {
            des = string.Format("x{0}(VIP加成)", data.Count + bonus);
        }
        pop.Show(prop.ImgID, prop.Name, des); 
        // AfterGet removes itself, so each claim's handler runs once.
        pop.closed += AfterGet;
    }

    private void AfterGet()
    {
        UISinglePopup pop = UIManager.GetUI<UISinglePopup>(true);       
        //签到  签到那里默认隐藏
        pop.closed -= AfterGet;
        BulletinLoader.Instance.Pop();
    }

    /// <summary>
    /// VIP相关的签到奖励加成加成
    /// </summary>
    public void ShowVipSigns()
    {
        // Without a prefab, no marks are added.
        if (vipSignPrefab == null)
        {
            return;
        }
        for (int i = 0; i < grids.Length; i++)
        {
            SignReward data = CsvTable<SignReward>.GetRow(grids[i].id);
            if (data.IsVipEnable)
            {
                // This depends on grids from Load, and every call adds another mark, so UILogin
                // calls it only on its first show.
                GameObject go = NGUITools.AddChild(grids[i].gameObject, vipSignPrefab);
                go.transform.localPosition = new Vector3(68f, 57f, 0f);
            }
        }
    }

}
