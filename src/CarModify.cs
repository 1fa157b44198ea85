/*
 * Lays out the car modify panel as one of three status groups: locked, for sale or owned.
 * SetLayout picks the group from the car row, the unlock flag and the owned record, then fills it.
 * The Init methods must run first, because they register the groups in a shared static list and
 * capture layout values. Buy and compose clicks go to the shared CarSell when unlocked, or to
 * showDrop handlers when locked.
 */
using System;
using UnityEngine;

[Serializable]
public class StatusGroup
{
    /// <summary>
    /// Shared by all subclasses, so showing one group hides every other registered group; hiding
    /// affects only this one.
    /// </summary>
    private static BetterList<GameObject> groups;
    public GameObject group;
    public bool isVisible
    {
        get { return group.activeSelf; }
        set
        {
            if (value)
            {
                for (int i = 0; i < groups.size; i++)
                {
                    groups[i].SetActive(groups[i] == group);
                }
            }
            else
            {
                group.SetActive(false);
            }
        }
    }

    public virtual void Init()
    {
        if (groups == null)
        {
            groups = new BetterList<GameObject>();
        }
        groups.Add(group);
    }
}

[Serializable]
public class LockStatus : StatusGroup
{
    public UILabel lbMsg;
}

[Serializable]
public class BuyStatus : StatusGroup
{
    public VariedBtn btnBuyOrHeCheng;
    public UISprite imgLine;
    int basicWidth;
    public GameObject priceOrigin;
    public GameObject priceDis;
    public Cost price;
    public Cost discount;
    Vector3[] poses;
    Vector3 center;
    /// <summary>
    /// center is the price position with y zeroed, used when there is no discount; basicWidth is
    /// the line's starting width.
    /// </summary>
    public override void Init()
    {
        base.Init();
        poses = new Vector3[2];
        var pTrans = price.transform;
        var dTrans = discount.transform;
        poses[0] = pTrans.localPosition;
        poses[1] = dTrans.localPosition;
        center = poses[0];
        center.y = 0;
        basicWidth = imgLine.width;
    }

    public void Show(Car car)
    {
        MoneyType type = (MoneyType)car.CostType;
        price.Show(type, car.Cost);
        bool hasDis = car.Discount > 0;
        discount.gameObject.SetActive(hasDis);
        if (hasDis)
        {
            discount.Show(type, car.Discount);
        }
        // With a discount the price keeps its stored position; without one it moves to center and
        // the line is hidden. The line width is its base width plus the price label width.
        price.transform.localPosition = hasDis ? poses[0] : center;
        priceOrigin.SetActive(!hasDis);
        priceDis.SetActive(hasDis);
        imgLine.cachedGameObject.SetActive(hasDis);
        imgLine.width = basicWidth + price.countLabel.width;
    }
}

[Serializable]
public class ModifyOwnStatus : StatusGroup
{
    public GameObject enhance;
    public GameObject jinJie;
    private UIButton btnJinJie;

    public override void Init()
    {
        base.Init();
        btnJinJie = jinJie.GetComponent<UIButton>();
    }

    /// <summary>
    /// Enhance shows below max level and jinjie at max; the jinjie button's enabled flag is set
    /// separately.
    /// </summary>
    public void Show(bool isJinJieEnable, bool isMax)
    {
        enhance.SetActive(!isMax);
        jinJie.SetActive(isMax);
        btnJinJie.isEnabled = isJinJieEnable;
    }
}

public class CarModify : MonoBehaviour
{
    /// <summary>
    /// Button state ids for VariedBtn; Enhance and Jinjie reuse the values 1 and 2.
    /// </summary>
    public const int Buy = 1;
    public const int GaiZao = 2;
    public const int HeCheng = 3;
    public const int Enhance = 1;
    public const int Jinjie = 2;

    public static readonly CarSell sell = new CarSell();

    public LockStatus lockS;
    public BuyStatus buyS;
    public ModifyOwnStatus ownS;
    private bool isUnlock;
    private int carID;

    private UIPJWindow pjWindow;

    public void Init()
    {
        lockS.Init();
        buyS.Init();
        ownS.Init();
    }

    public void OnBuy()
    {
        if (!isUnlock)
        {
            mm();
        }
        else
        {
            sell.Purchase(carID);
        }
    }

    public void OnHeCheng()
    {
        if (!isUnlock)
        {
            mm();
        }
        else
        {
            Debug.LogError("暂时不支持只能合成的状态！后续可增加");
        }
    }

    public void ShowPeiJianBag()
    {
        if (pjWindow == null)
        {
            pjWindow = UIManager.GetUI<UIPJWindow>();
        }
        pjWindow.OnPopIn(-100000);
    }

    public void WeaponEntry()
    {
        UIChange.instance.ChangeTo("Weapon");
    }

    public void SetLayout(Car car, bool isUnlock, OwnCar own, bool isPjPromoteEnable)
    {
        carID = car.ID;
        // The field keeps the passed flag. Only the local copy is forced true for an owned car, so
        // an owned car always gets the owned group.
        this.isUnlock = isUnlock;
        // status becomes 0 or 1 and is compared with CarPosition.Own.
        bool own1 = (own.status ? 1 : 0) == (int)CarPosition.Own;
        isUnlock = own1 ? true : isUnlock;
        lockS.isVisible = !isUnlock;
        if (!isUnlock)
        {
            lockS.lbMsg.text = UnlockManager.car.GetUnlockInfo(car.ID);
        }
        else
        {
            if (!own1)
            {
                bool hecheng = car.HeChengFrags > 0;
                // The button is set to compose when the car is compose-only or QuickCarCompose
                // reports ready, and to buy otherwise.
                if (car.OnlyHeCheng)
                {
                    buyS.btnBuyOrHeCheng.Show(HeCheng);
                }
                else
                {
                    buyS.btnBuyOrHeCheng.Show((QuickCarCompose.isComposeReady) ? HeCheng : Buy);
                }
                buyS.Show(car);
            }
            buyS.isVisible = !own1;
            ownS.isVisible = own1;
        }
        if (ownS.isVisible)
        {
            CheckEJEnable(car,own);
        }
    }

    /// <summary>
    /// For an owned car at or above its max level, the jinjie control replaces enhance and is
    /// enabled only when a next evolution id exists.
    /// </summary>
    void CheckEJEnable(Car car, OwnCar own)
    {
        bool isOwn = (own.status ? 1 : 0) == (int)CarPosition.Own;
        bool isEvolution = false;
        if (isOwn)
        {
            bool isMax = own.lv >= CarGlobal.GetMaxLevel(carID);
            bool isNextEvolutionExist = car.NextEvolutionID > 0;
            if (isMax)
            {
                isEvolution = isNextEvolutionExist;
            }
            else
            {
                isEvolution = true;
            }
            bool isAllMax = isMax && !isNextEvolutionExist;
            ownS.Show(isNextEvolutionExist, isMax);
        }
    }

    /// <summary>
    /// Backing delegate for showDrop, raised by OnBuy and OnHeCheng while the car is locked.
    /// </summary>
    private event Action mm;

    public event Action showDrop
    {
        add
        {
            mm += value;
        }
        remove
        {
            mm -= value;
        }
    }
}
