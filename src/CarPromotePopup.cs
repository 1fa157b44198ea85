/*
 * Popup that offers a car either for trial or for sale. Show stores the car id, fills the ad
 * sprite and intro text from the car's CSV rows, and picks the button layout for the given mode
 * before popping in. When a popup in Sale mode is disabled, it reports the story action stored in
 * storyID as finished.
 */
using UnityEngine;

public class CarPromotePopup : UIPopup 
{
    public UISprite imgAd;
    public UILabel lbIntro;
	public VariedBtn sureBtn;

    protected int id;
    [HideInInspector]
    public int storyID;
    
    // 类型
    CarPromoteType type;

    // 试玩
    public void Show(int carID, string intro, CarPromoteType type)
    {
        id = carID;
        Car car = CsvTable<Car>.GetRow(carID);

        int imgID = car.TrialImgID;

        // A TrialImgID of zero or less leaves whatever sprite imgAd already shows.
        if (imgID > 0)
        {
            Img img = CsvTable<Img>.GetRow(imgID);
            imgAd.spriteName = img.Name;
        }

        if (lbIntro != null)
        {
            lbIntro.text = intro;
        }

        // btn
        SetLayout(type);
        OnPopIn();
    }


    // 出售
    public void OnSale()
    {
        CarModify.sell.Purchase(id);
    }

    // 体验
    public void OnTrial()
    {
        OnPopOut();

        PlayerInfo.UseCar(id, 1);

        ResultControl.LeaveRace();

        UIChange.instance.ReadyRace();
        SceneManager.EnterScene(RaceLevel.Need.id);
    }

    // 设置状态
    void SetLayout(CarPromoteType type)
    {
        this.type = type;
        bool isTry = (type == CarPromoteType.Trial);

        // In Trial mode the close button is hidden. Every other mode shows it.
        closeBtn.gameObject.SetActive(!isTry);

        sureBtn.Show((int)type); 
    }

    void OnDisable()
    {
        if (type == CarPromoteType.Sale)
        {
            StoryManager.FinishAction(storyID, 0, 0);
        }
    }
}
