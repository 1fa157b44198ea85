/*
 * Binds a racer's name, car and JieJi sprites and head image to UI, and keeps static contest score
 * and chosen fee values.
 */
using System;
using UnityEngine;

[Serializable]
public class JJRacer
{
    public UISprite imgHead;
    public UILabel lbName;
    public UISprite imgCar;
    public UISprite imgJieJi;

    public void Load(JJRacerData data){
        lbName.text = data.name;

        imgCar.spriteName = data.carImgName;
        imgCar.MakePixelPerfect();

        imgJieJi.spriteName = data.carJieJiName;
        imgJieJi.MakePixelPerfect();

        var girl = CsvTable<TechGirl>.GetRow(data.girlID);
        // A girlID with no TechGirl row hides the head image, so an old sprite is not left
        // showing.
        var visible = girl != null;
        if (visible)
        {
            var img = CsvTable<Img>.GetRow(girl.HeadID);
            imgHead.spriteName = img.Name;
        }
        imgHead.cachedGameObject.SetActive(visible);
    }
}

public class JJRacerData{
    public string name;
    public string carImgName;
    public string carJieJiName;
    public int girlID;
}

public static class JinJiGlobal
{
    public static int jiFen;

    //当前选中的条件
    public static Fee reward = new Fee();
}
