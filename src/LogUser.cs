/*
 * Log user codes: None is 0, All is 1, then four named entries 2–5.
 */
using UnityEngine;

public enum LogUser
{
    None = 0,
    All = 1,
    MIVIVEX = 2,
    DALVOTO = 3,
    TORNELOR = 4,
    YCK = 5,
}
