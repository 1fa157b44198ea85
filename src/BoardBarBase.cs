/*
 * Base view for one leaderboard row. Load stores the player ID and puts the row's no value in the
 * name label. It sets the car sprite through the Car and Img tables and, when present, the grade
 * sprite from CarGlobal.levels by car level and the head icon.
 */
using UnityEngine;

/// <summary>
/// 单行 数据
/// </summary>
public class BoardBarBase : MonoBehaviour
{
	public UILabel lbRacerName;
	public UILabel lbScore;
	public UISprite imgCar;
    public UISprite imgJieJi;
    public UISprite player_head_icon;

	protected string uniqueID;
    public virtual void Load(string playerID, BoardDataBase data)
    {
		uniqueID = playerID;
        lbRacerName.text = data.no.ToString();
        // An unknown car ID is logged, and the car sprites keep their old names.
        var car = CsvTable<Car>.GetRow(data.carID);
        if (car == null)
        {
            Debug.LogError("carrNull" + data.carID);
        }
	    if (car != null)
	    {
	        Img img = CsvTable<Img>.GetRow(car.ImgID);
            imgCar.spriteName = img.Name;
            if (imgJieJi != null)
            {
                imgJieJi.spriteName = CarGlobal.levels[car.Level];
            }
	    }
        if (player_head_icon != null)
        {
            // A row without a head name falls back to a fixed default sprite.
            if (data.head_name != null)
            { player_head_icon.spriteName = data.head_name; }
            else
            {
                player_head_icon.spriteName = "XiaoRenWu11";
            }
        }
    }
}
