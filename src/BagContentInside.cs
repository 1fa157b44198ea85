/// <summary>
/// Bag contents.
/// 大礼包内部包装物品列表，目前礼包中物品有三类可能性
/// </summary>
public enum BagContentInside
{
    /// <summary>
    /// Values match the gift-bag item category codes.
    /// </summary>
    CoinOrDiamond = 0,
    Prop = 1,
    Car = 2
}
