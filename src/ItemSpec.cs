/*
 * Per-run item values. EnterUnlimit replaces the whole object and PropsItem writes BuffTime.
 */
using UnityEngine;

public class ItemSpec
{
    //buff时间
    public int BuffTime;
    //货币倍数
    public int CoinMultiple;
}
