/*
 * Shows the selected character's head sprite on the ready screen, redrawing only when the saved
 * selection differs from the id last drawn, and opens the character screen on request.
 */
using UnityEngine;

/// <summary>
/// 准备界面头像入口。
/// </summary>
public class HeadEntry : MonoBehaviour
{

    public UISprite imgHead;
    int selectGirl = -1000;
    void OnEnable()
    {
        int girlId = Save.GetGirlData().selected;
        if (selectGirl != girlId)
        {
            UpdateImg(girlId);
        }
    }
    public void UpdateImg(int id)
    {
        selectGirl = id;
        TechGirl data = CsvTable<TechGirl>.GetRow(id);
        int hid = data == null ? 411 : data.MainHead;
        imgHead.spriteName = CsvTable<Img>.GetRow(hid).Name;
        imgHead.MakePixelPerfect();
    }

    public void NaviToGirls()
    {
        UIChange.instance.ChangeTo("Girl");
    }
}
