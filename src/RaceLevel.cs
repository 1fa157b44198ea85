/*
 * Singleton holding the LevelNeed of the level being played. RefreshCups adds the newly gained cup
 * tiers to the saved star total and reports a first clear; Unlock runs the unlock checks and calls
 * UIMap.UnlockNext.
 */
using UnityEngine;


public class RaceLevel
{
    LevelNeed need;

    static RaceLevel mInstance = new RaceLevel();

    public static RaceLevel instance { get { return mInstance; } }

    public static LevelNeed Need { get { return instance.need; } }

    RaceLevel()
    {
        need = new LevelNeed();
    }

    public bool RefreshCups(GKRewardLevel cup)
    {
        bool firstPass = (need.ownCup == GKRewardLevel.notPass) && (cup != GKRewardLevel.notPass);
        if (need.ownCup < cup)
        {
            // If ownCup casts to 1 and cup to 3, 2 stars are added; an equal or lower cup adds
            // none.
            int plus = (int)cup - (int)need.ownCup;
            Save.GetMapData().stars += plus;
        }
        return firstPass;
    }

    public void Unlock()
    {
        UnlockManager.instance.Unlock();

        UIMap map = UIManager.GetUI<UIMap>(true);
        map.UnlockNext(true);

    }
}
