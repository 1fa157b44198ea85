/*
 * Write-only speed and coin properties print their values into two labels, and Clear resets both
 * labels to 0.
 */
using System;
using UnityEngine;

[Serializable]
public class RaceTongJi
{
    public UILabel lbCoin;
    public UILabel lbSpeed;

    public int speed { set { lbSpeed.text = value.ToString(); } }
    public int coin { set { lbCoin.text = value.ToString(); } }

    public void Clear()
    {
        string zero = "0";
        lbCoin.text = zero;
        lbSpeed.text = zero;
    }
}
