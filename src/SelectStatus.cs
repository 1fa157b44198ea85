/*
 * Switches a group of sprites between their normal names and the same names with a suffix added,
 * to show a selected state. The first OnSelect captures both name sets, and every call after that
 * only assigns one set to all sprites.
 */
using UnityEngine;

/// <summary>
/// 一组用来在UIWap中显示选中状态的Sprite名字，比如tab组
/// </summary>
[System.Serializable]
public class SelectStatus
{
    public UISprite[] imgs;

    /// <summary>
    /// 默认为_On
    /// </summary>
    public string suffix = "_On";

    public bool isMakePerfect = false;

    private string[] normalNames;

    private string[] selectNames;

    private bool isCached = false;

    public void OnSelect(bool value)
    {
        // The first call has to happen while the sprites still show their unselected names,
        // because those names are stored as the normal set; later changes to the sprites or to
        // imgs are not picked up.
        if (!isCached)
        {
            isCached = true;
            int len = imgs.Length;
            normalNames = new string[len];
            selectNames = new string[len];
            if (string.IsNullOrEmpty(suffix))
            {
                suffix = "_On";
            }
            for (int i = 0; i < len; i++)
            {
                normalNames[i] = imgs[i].spriteName;
                // Example: "tab1" with the default suffix becomes "tab1_On".
                selectNames[i] = string.Format("{0}{1}", normalNames[i], suffix);
            }
        }
        var names = value ? selectNames : normalNames;
        for (int i = 0; i < imgs.Length; i++)
        {
            imgs[i].spriteName = names[i];
            if (isMakePerfect)
            {
                imgs[i].MakePixelPerfect();
            }
        }
    }
}
