/*
 * Adds a "Way" label to Icon, found after the base Awakes have located the group transform. The
 * way property only writes the label text.
 */
using UnityEngine;

public class PassMoneyIcon : Icon
{
    #region Member
    UILabel lbWay;

    // Properties
    public string way
    {
        set { lbWay.text = value; }
    } 

    #endregion // end member

    #region Call

    public override void Awake()
    {
        base.Awake();
        lbWay = groupTrans.FindChildWidget<UILabel>("Way");
    }

    #endregion // end call

}
