/*
 * Builds the ItemBase subclass for an item id, passing the other arguments through unchanged.
 */
using UnityEngine;

public class ItemFactory : MonoBehaviour
{
    public static ItemBase CreateItem(int id, string value, bool canUseAtOnce, int type)
    {
        // 1001 and 1002 both give a SprintItem. Any other id returns null, so callers need to
        // check the result.
        switch (id)
        {
            case 1001:
                return new SprintItem(id, value, canUseAtOnce, type);

            case 1002:
                return new SprintItem(id, value, canUseAtOnce, type);

            case 1003:
                return new PropsItem(id, value, canUseAtOnce, type);

            case 1004:
                return new CoinItem(id, value, canUseAtOnce, type);

            case 1005:
                return new FuelItem(id, value, canUseAtOnce, type);

            case 1006:
                return new RelayItem(id, value, canUseAtOnce, type);

            default:
                return null;
        }
    }
}
