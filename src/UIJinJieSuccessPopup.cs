/*
 * Shows two car data sets as before and after, with a list of property rows, then pops in;
 * disabling the popup destroys it.
 */
using UnityEngine;

public class UIJinJieSuccessPopup : UIPopup
{
    public PairPropertyPresent present;

    public CarBasic beforeIntro, afterIntro;
    public override void OnLoad()
    {
        base.OnLoad();
    }
    public void Show(CarCommonData cur, CarCommonData next, ShuXing[] datas)
    {
        beforeIntro.Show(cur);
        afterIntro.Show(next);
        present.Show(datas);
        OnPopIn();
    }

    void OnDisable()
    {
        Destroy();
    }
}
