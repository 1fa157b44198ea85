/*
 * Fills a car card from a CarCommonData: car sprite, star cups, rank badge and name. The first
 * three widgets are optional and skipped when unassigned, but lbName has no null check and must be
 * set.
 */
using UnityEngine;

public class CarBasic:MonoBehaviour
{
    public UISprite imgCar;
    public CupStatus cups;
    public UISprite imgJieJi;
    public UILabel lbName;

    private UIWidget carParent;
    public void Show(CarCommonData data)
    {
        if (imgCar != null)
        {
            imgCar.spriteName = data.imgName;
            imgCar.MakePixelPerfect();
            if (carParent == null)
            {
                // The parent widget is looked up once and cached, and Resize then fits the
                // pixel-perfect sprite inside it.
                carParent = imgCar.cachedTransform.parent.GetComponent<UIWidget>();
            }
            UIGlobal.Resize(imgCar, carParent);
        }
        if (cups!=null)
        {
            cups.starLevel = data.stars;
        }
        if (imgJieJi!=null)
        {
            imgJieJi.spriteName = data.jiejiName;
        }
        lbName.text = data.name;
    }
}
