using System.Collections.Generic;

/// <summary>
/// 礼包码位置表: for each panel key (the two hex digits at the ends of a gift code) the 8 places
/// in the code of the gift index, random and check digits, read by GiftBagManager. The real table
/// did not come with the code, so every entry points outside any code: each digit GiftBagManager
/// reads there is 0, which its check rejects, so no code passes and none can be made.
/// </summary>
public class GiftKey
{
    public static readonly List<int[]> keyList = MakeKeyList();

    private static List<int[]> MakeKeyList()
    {
        List<int[]> list = new List<int[]>();
        for (int i = 0; i < 256; i++)
        {
            list.Add(new int[] { -1, -1, -1, -1, -1, -1, -1, -1 });
        }
        return list;
    }
}
