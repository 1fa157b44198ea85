using UnityEngine;

public enum HallType
{
    /// <summary>
    /// Warehouse is 0 and is the default.
    /// </summary>
    Warehouse = 0,  //试驾棚
    Exhibition = 1  //杂货铺
}
