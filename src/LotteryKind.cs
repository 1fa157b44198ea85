/*
 * Lottery kinds One (0, the default) and Ten (1).
 */
using UnityEngine;

public enum LotteryKind
{
    One,
    Ten
}
