/*
 * Hides a GameObject and brings it back later. HideModelAndShow deactivates the object and
 * registers ShowModel with TimeManager, passing the object as the callback's first argument.
 */
using UnityEngine;
/// <summary>
/// 角色的公用方法
/// </summary>
public class ComModel
{
    /// <summary>
    /// 隐藏模型,指定时间后显示
    /// </summary>
    public static void HideModelAndShow(GameObject pGameObject, float pHideTime)
    {
        if (pGameObject == null)
        {
            return;
        }
        pGameObject.SetActive(false);
        TimeManager.AddTimeBack(ShowModel, 0, pHideTime, 1, pGameObject);
    }

    /// <summary>
    /// 显示模型
    /// </summary>
    private static void ShowModel(object[] pArgs)
    {
        GameObject tGameObejct = (GameObject)pArgs[0];
        // A Unity object destroyed during the wait compares equal to null, so reactivation is
        // skipped for it.
        if (tGameObejct != null)
        {
            tGameObejct.SetActive(true);
        }
    }
}
