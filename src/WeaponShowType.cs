using UnityEngine;

public enum WeaponShowType
{
    /// <summary>
    /// Starts at 1; 0 is not a member.
    /// </summary>
    UI = 1,     //UI风格
    Game = 2    //游戏风格
}
