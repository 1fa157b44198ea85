/*
 * Decides whether a girl component applies in the current level: it reads the loaded level's type
 * and returns false if that type appears in disables, true otherwise, so an empty array always
 * gives true.
 */
using UnityEngine;

public class GirlGlobal
{
    #region Gm

    public static readonly GirlGlobal instance = new GirlGlobal();

    /// <summary>
    /// 是否使得Girl组件在当前游戏中有效，根据游戏类型和对应的girl组件类型决定
    /// 默认有效，当前关卡类型在disables中时失效
    /// </summary>
    /// <param name="disables"></param>
    /// <returns></returns>
    public static bool EnableInGK(int[] disables)
    {
        int gkType = (int)RaceLevel.Need.gk.gkType;
        for (int i = 0; i < disables.Length; i++)
        {
            if (gkType == disables[i])
            {
                return false;
            }
        }
        return true;

    }

    #endregion
}
