/*
 * Carries an offline-day count and a sound name, reachable through a shared static instance.
 */
using UnityEngine;

public class LocalNoti
{
    int content = 1306;

    public double offlineDays = 1;
    public string soundName = "P1";


    public static LocalNoti instance = new LocalNoti();
    void Awake()
    {
        instance = this;
    }

    public void Set()
    {
    }

    public void Cancel()
    {
    }
}
