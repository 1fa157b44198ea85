using UnityEngine;

/// <summary>
/// 成就系统
/// </summary>
public class AchieveBonus
{
    /// <summary>
    /// 图片
    /// </summary>
    UISprite img;

    /// <summary>
    /// 个数
    /// </summary>
    UILabel countLabel;

    public int count { get; private set; }

    /// <summary>
    /// The sprite name is the bonus type, so type strings must match sprite names in the atlas.
    /// </summary>
    public string bonusType { get { return img.spriteName; } }

    public AchieveBonus (UISprite bonusType, UILabel count)
    {
        this.img = bonusType;
        this.countLabel =count;
    }

    /// <summary>
    /// 协议好，发什么就是什么
    /// </summary>
    /// <param name="type"></param>
    /// <param name="count"></param>
    public void Update(string type, int count)
    {
        img.spriteName = type;
        countLabel.text = count.ToString();
        this.count = count;
    }
}
