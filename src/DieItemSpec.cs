/*
 * Mutable record that pairs a die-state item with its remaining uses and its turn index.
 */
using UnityEngine;

public class DieItemSpec
{
    //使用次数
    public int count;
    //可使用的道具
    public ItemBase itemBase;
    //道具的优先级
    public int index;

    public DieItemSpec(int count, ItemBase itemBase, int index)
    {
        this.count = count;
        this.itemBase = itemBase;
        this.index = index;
    }
}
