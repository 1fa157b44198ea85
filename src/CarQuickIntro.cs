/*
 * Fills the name label, the player's power and a level sprite taken from CarGlobal.levels by the
 * car's Level.
 */
using UnityEngine.Events;
using UnityEngine;

/// <summary>
/// 背光两侧的封装信息
/// </summary>
[System.Serializable]
public class CarQuickIntro
{
    public UILabel lbName;
    public UILabel lbZhanLi;
    public UISprite imgJieJi;

    /// <summary>
    /// 更新展示的数据
    /// </summary>
    /// <param name="car"></param>
    public void Update(Car car)
    {
        lbName.text = car.Name;
        // The power shown is the player's overall value, not a per-car figure.
        lbZhanLi.text = PlayerInfo.zhanLi.ToString();
        imgJieJi.spriteName = CarGlobal.levels[car.Level];
    }
}
