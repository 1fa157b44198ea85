/*
 * Confirmation popup with a yes button, with the inherited close button acting as no. OnLoad
 * captures the scene positions as the two-button layout. It also derives a one-button layout that
 * centres yes at x 0 and hides close. Show rewires both buttons, picks a layout by whether a no
 * label was given, and pops the dialog in.
 */
using UnityEngine;

///<summary>
///确认按钮
///</summary>
public class UIDialog : UIPopup
{
    /// <summary>
    /// Index 0 is the yes button and index 1 the close button, as ApplyLayout reads them; visibles
    /// always has two entries.
    /// </summary>
    public class Layout
    {
        /// <summary>
        /// 按钮数目
        /// </summary>
        /// <param name="btnCount"></param>
        public Layout(int btnCount = 2)
        {
            btnPoses = new Vector3[btnCount];
            //只有两个按钮
            visibles = new bool[] { true, true };
        }
        //两个按钮，各自的位置
        public Vector3[] btnPoses;
        //两个按钮，各自的是否可见性
        public bool[] visibles;
    }

    public UIButton btnYes;
    public UILabel lbMsg;

    public UILabel lbYes;
    public UILabel lbNo;


    private Layout def;

    private Layout single;


    public override void OnHide()
    {
        OnPopOut();
        base.OnHide();
    }

    public override void OnLoad()
    {
        base.OnLoad();

        def = new Layout();
        //默认的布局参数
        def.btnPoses[0] = btnYes.transform.localPosition;
        def.btnPoses[1] = closeBtn.transform.localPosition;

        single = new Layout();
        //一个大的位置
        Vector3 pos = def.btnPoses[0];
        pos.x = 0;
        single.btnPoses[0] = pos;
        //右边的不变
        single.btnPoses[1] = def.btnPoses[1];
        //右边的不可见
        single.visibles[1] = false;
    }

    public void Show(string yes, string no, string msg, EventDelegate.Callback actYes = null, EventDelegate.Callback actNo = null)
    {
        lbYes.text = yes;
        lbNo.text = no;
        lbMsg.text = msg;

        //先清空，再保证一定点击关闭
        btnYes.onClick.Clear();
        // onClick was just cleared, so handlers from earlier Show calls are gone; each click now
        // closes the popup before running the caller's callback.
        btnYes.onClick.Add(new EventDelegate(OnPopOut));

        //还要执行点击后的对话函数
        btnYes.onClick.Add(new EventDelegate(actYes));

        closeBtn.onClick.Clear();
        closeBtn.onClick.Add(new EventDelegate(OnPopOut));
        //这里是点击否的响应，注意
        closeBtn.onClick.Add(new EventDelegate(actNo));

        //默认的
        if (string.IsNullOrEmpty(no))
        {
            // A null or empty no label selects the one-button layout.
            ApplyLayout(single);
        }
        else
        {
            ApplyLayout(def);
        }

        OnPopIn();
    }

    protected void ApplyLayout(Layout data)
    {
        btnYes.transform.localPosition = data.btnPoses[0];
        closeBtn.transform.localPosition = data.btnPoses[1];
        btnYes.gameObject.SetActive(data.visibles[0]);
        closeBtn.gameObject.SetActive(data.visibles[1]);
    }
}
