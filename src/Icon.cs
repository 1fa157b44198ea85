/*
 * Extends SimpleIcon with a "Count" label that is looked up under the group transform after the
 * base Awake. The count property only writes the number into that label.
 */
using UnityEngine;

public class Icon : SimpleIcon
{
    #region Member
    protected UILabel lbCount;

    // Properties
    public int count
    {
        set { lbCount.text = value.ToString(); }
    } 

    #endregion // end member

    #region Call

    public override void Awake()
    {
        base.Awake();
        lbCount = groupTrans.FindChildWidget<UILabel>("Count");
    } 

    #endregion // end call
}
