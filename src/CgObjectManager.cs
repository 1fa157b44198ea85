/*
 * Holds the path-listener GameObjects made by CgCamera so that Release can destroy them all when
 * the CG is cleared.
 */
using UnityEngine;
using System.Collections.Generic;

public class CgObjectManager
{
    //保存动画监听事件
    public static List<GameObject> AnimEventList = new List<GameObject>();

    /// <summary>
    /// 清除动画监听
    /// </summary>
    public static void Release()
    {
        // The loop always takes index 0 until the list is empty. Entries already destroyed compare
        // equal to null and are removed without calling Destroy.
        int length = AnimEventList.Count;
        while (length > 0)
        {
            if (AnimEventList[0] != null)
            {
                GameObject anim = AnimEventList[0];
                GameObject.Destroy(anim);
            }
            AnimEventList.Remove(AnimEventList[0]);
            length = AnimEventList.Count;
        }

        AnimEventList.Clear();
    }

}
