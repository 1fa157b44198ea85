/*
 * A race item button. A press raises used with the item id when it is stocked and off cooldown, or
 * bought with the id and the diamond cost when the stock is empty. The owner answers with
 * UsedSuccess, which updates the count, marks the item empty at zero and starts the cooldown. It
 * may instead answer with BoughtSuccess, which restocks the item and raises the price. FirstLoad,
 * which calls Init, must run before Ready, and both must run before any press.
 */
using Holoville.HOTween;
using System.Runtime.CompilerServices;
using UnityEngine;
using Object = UnityEngine.Object;
using System;
/// <summary>
/// UI道具图片类
/// </summary>
public class UIItem : MonoBehaviour
{
    /// <summary>
    /// UpdateContent clamps the displayed count to 0..99.
    /// </summary>
    const int Max = 99;
    UISprite img;
    UILabel countLabel;

    CDEffect cd;

    public string tongJiKey = string.Empty;

    GameObject directBuy; //立即购买

    public UILabel diamond;
    public float buffTime { get; private set; }
    public int id { get; private set; }

    public bool isCd { get { return cd.isPlaying; } }

    /// <summary>
    /// The public events forward to the private delegates ko and kp, which UseNow invokes.
    /// </summary>
    public event Action<int> used
    {
        add { ko += value; }
        remove { ko -= value; }
    }

    public event Action<int, int> bought
    {
        add { kp += value; }
        remove { kp -= value; }
    }
    Action<int> ko;
    Action<int, int> kp;

    /// <summary>
    /// True when the stock is 0 or less; presses then buy instead of use.
    /// </summary>
    bool isDead;
    private int diamondCost = 1;   //购买当前道具需要的钻石
    float cdTime;
    TweenAlpha alphaAnim;

    bool isEnableInRace = true;
    /// <summary>
    /// AddCost doubles the price from 1 and stops once it reaches 16: 1, 2, 4, 8, 16.
    /// </summary>
    static int MaxDiamondCost = 16;
    
    public void Init()
    {
        Transform bagItem = transform;
        img = bagItem.FindChild("Icon").GetComponent<UISprite>();
        cd = bagItem.Find("Mask").GetComponent<CDEffect>();
        countLabel = bagItem.Find("Count/Value").GetComponent<UILabel>();
        UIEventListener.Get(gameObject).onPress += UseNow;
        directBuy = bagItem.Find("Buy").gameObject;
        alphaAnim = directBuy.GetComponent<TweenAlpha>();
    }

    void UseNow(GameObject obj, bool isPressed)
    {
        // Acts on press-down only; the release is ignored.
        if (isPressed == false)
            return;

        if(!isEnableInRace) return;

        // Buying ignores the cooldown; using requires the cooldown to be over.
        if (isDead)
        {
            if (kp != null)
                kp(id, diamondCost);
        }
        else if (cd.isPlaying)
        {
            return;
        }
        else
        {
            if (ko != null)
                ko(id);
        }
    }

    public void UsedSuccess(int leftCount)
    {
        AndroidSDK.SendEvent(tongJiKey);
        UpdateContent(leftCount);

        if (leftCount <= 0)
        {
            isDead = true;
            ShowDirectBuy(true);
        }
   
        EnterCountdown(cdTime);        
    }

    void UpdateContent(int value)
    {
        value = Mathf.Clamp(value, 0, Max);
        countLabel.text = value.ToString();
    }

    public void BoughtSuccess(int count)
    {
        countLabel.text = count.ToString();
        AddCost();
        isDead = false;
        ShowDirectBuy(false);
    }

    public void Fail(string msg)
    {
        Debug.Log(msg);
    }

    public void FirstLoad(int id, string imgName,float cdDuration, float buffDuration)
    {
        Init();
        this.id = id;

        img.spriteName = imgName;
        img.MakePixelPerfect(0.8f);
        cdTime = cdDuration;
        buffTime = buffDuration;
    }

    void ShowDirectBuy(bool value)
    {
        directBuy.SetActive(value);
        if (!value)
        {
            alphaAnim.ResetToBeginning();
        }
        img.alpha = value ? 0.3f: 1.0f;
    }

    public void Ready(int count,bool enableInRace)
    {
        // Every Ready resets the price to 1 diamond.
        diamondCost = 1;
        diamond.text = diamondCost.ToString();  
        isEnableInRace = enableInRace;
        UpdateContent(count);
        isDead = count <= 0;
        ShowDirectBuy(isDead);
    }

    void AddCost()
    {
        if (diamondCost >= MaxDiamondCost) return;

        diamondCost *= 2;
        diamond.text = diamondCost.ToString();
    }

    public void EnterCountdown(float duration)
    {        
        if (cd.isPlaying)
        {
            // A longer new cooldown lengthens the running one by duration minus cd.left, e.g. 2
            // left and 5 requested adds 3; a shorter one changes nothing.
            if (duration >= cd.left)
                cd.duration += duration - cd.left;                                               
        }
        else
        {
            cd.duration = duration;
            cd.Play();
        }
    }

    public void DecreaseCDTime(float percentage)
    {        
        if (percentage <= 0)
            return;

        // Cuts by percent with a floor of buffTime, e.g. cdTime 10 and 30 gives 7; repeated cuts
        // compound on the reduced value.
        float afterDecrease = cdTime * (100 - percentage) / 100.0f;  //cd时间减少对于的时间
        if (afterDecrease <= buffTime)  //判断是否已经超过最低限制
            afterDecrease = buffTime;

        cdTime = afterDecrease;
    }

    public void Reset()
    {
        cd.Stop();
    }
}
