/*
 * Activity entries filled from server-configured data. Init names a prefab instance after the
 * activity id, gives its sprite and button the image from the Img table and routes button clicks
 * to Clicked. CosumActivity buys a store item on click. JumpActivity opens a popup UI or switches
 * screens. HuoDongData holds both lists.
 */
using UnityEngine;

public class ActivityBase
{
    /// <summary>
    /// 由服务器配置管理
    /// </summary>
    public int imgID;//图片名称id--jpg后缀命名

    /// <summary>
    /// JsonIgnore keeps id and instance out of serialized data; Init sets both of them.
    /// </summary>
    [Newtonsoft.Json.JsonIgnore]
    public int id;//活动id

    [Newtonsoft.Json.JsonIgnore]
    public GameObject instance; //实例

    public void Init(int id, GameObject obj)
    {
        this.id = id;
        instance = obj;

        //重新命名 
        instance.name = id.ToString();

        //UISprite--处理图片显示

        UISprite spr = instance.GetComponent<UISprite>();
        string spName = CsvTable<Img>.GetRow(imgID).Name;
        spr.spriteName = spName;

        //UIButton
        UIButton but = obj.GetComponent<UIButton>();
        //设置UIbutton的UIsprite

        but.normalSprite = spName;
        // Each Init call adds one more click handler to the same button.
        EventDelegate.Add(but.onClick, Clicked);
    }

    //延迟加载事件
    public virtual void Clicked()
    {

    }
}

public class CosumActivity : ActivityBase
{
    public int cosumID;//CsvPack File  ---->Server from Csvload<>

    public override void Clicked()
    {
        base.Clicked();
        UISellHub.Store.Item_buy(cosumID, false, 2);
    }
}

public class JumpActivity : ActivityBase
{
    public string uiName;

    public override void Clicked()
    {
        base.Clicked();

        //弹出UI的标志
        UIBase ui = UIManager.GetUIObject(uiName, true);

        // A UI that is a PopupBase pops in with the fixed argument -100000. Any other UI is
        // reached through a screen change.
        PopupBase pop = ui as PopupBase;
        if (pop != null)
        {
            pop.OnPopIn(-100000);//弹出的标志   
            return;
        }

        UIChange.instance.ChangeTo(uiName);
    }
}

public class HuoDongData
{
    //可购买
    public CosumActivity[] cosums;
    //可跳转
    public JumpActivity[] jumps;
}
