/*
 * Handles a special-stage pickup. It pauses the oil in the game UI, loads effect 1029 at the UI
 * root and recycles the prop. After a 0.33-second timer it enters a shoot or coin special section,
 * chosen by the prop's value.
 */
using UnityEngine;

/// <summary>
/// 特殊关卡
/// </summary>
public class SpecialLevelEffect : IPropEffect
{
    public void Excute(GameObject prop)
    {
        //parge一下油量
        UIManager.GetUI<UIGame>().PauseOil(true);
        FxLoder fxLoder = new FxLoder();
        fxLoder.LoadFx(1029, null);

        GameObject ui_Root = GameObject.Find("UI Root");
        if (ui_Root)
        {
            fxLoder.SetFxVector3(ui_Root.transform.position);
        }
        NormalPropBehaviour behavior = prop.GetComponent<NormalPropBehaviour>();
        behavior.Recycle();
        // The prop's value is passed as the callback's only argument.
        TimeManager.AddTimeBack(EnterSpecial, 0, 0.33f, behavior.Prop);
    }

    //过关前结算产生子弹：结算界面前游戏有可能运行代码。修改为GK销毁停止。
    private void EnterSpecial(params object[] args)
    {
        // If the level has already been torn down when the timer fires, no special section is
        // entered.
        if(GKManager.CurGKObject() == null)
        {
            return;
        }
        int id = (int)args[0];
        // A value of 1 selects Shoot, and any other value selects Coin.
        if (id == 1)
        {
            SectionMgr.EnterSpecial(SpecialEventType.Shoot);
        }
        else
        {
            SectionMgr.EnterSpecial(SpecialEventType.Coin);
        }

        TimeManager.RemoveTimeBack(EnterSpecial);
    }
}
