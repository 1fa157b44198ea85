/*
 * Holds Cost, which shows an amount of a currency as a sprite and a label; ModelManager, a static
 * lookup into the Model table; and PropertyBar, the base for bars that turn a logical value into a
 * sprite width. PropertyBar subclasses call Load first and then size their sprites through
 * logicToPx.
 */
using System.Collections.Generic;
using UnityEngine;

public class Cost : MonoBehaviour
{  
    public UILabel countLabel;
    public UISprite sprite;
    public MoneyType type
    {
        get;
        private set;
    }
    public int count
    {
        get;
        private set;
    }
    
    public void Show(MoneyType type, int count, bool useWan = true)
    {
        this.type = type;
        this.count = count;
        string currencyName = UIGlobal.GetCurrencyName((int)type);
        sprite.spriteName = currencyName;
        string text = count.ToString();
        // Only counts strictly above 10000 go through UIGlobal.ToWan, so 10000 itself is printed
        // as it is.
        if (useWan && count > 10000)
        {
            text = UIGlobal.ToWan(count);
        }
        if (type == MoneyType.RMB)
        {
            countLabel.text = string.Format("{0}元", text);
        }
        else
        {
            countLabel.text = text;
        }
    }

    /// <summary>
    /// count is passed to format as {0}, without the ToWan or RMB handling of the other overload.
    /// </summary>
    public void Show(MoneyType type, int count, string format)
    {
        this.type = type;
        this.count = count;
        string currencyName = UIGlobal.GetCurrencyName((int)type);
        sprite.spriteName = currencyName;
        string text = string.Format(format, count);
        countLabel.text = text;
    }

    public void Show(Fee fee)
    {
        type = (MoneyType)fee.type;
        count = fee.count;
        string currencyName = UIGlobal.GetCurrencyName(fee.type);
        sprite.spriteName = currencyName;
        countLabel.text = count.ToString();
    }
}

public class ModelManager
{
    private static Dictionary<int, Model> mDic;

    /// <summary>
    /// mDic is static but assigned only here, so an instance must be constructed before
    /// GetAssetPath or GetModel. A missing id throws KeyNotFoundException.
    /// </summary>
    public ModelManager()
    {
        mDic = CsvTable<Model>.GetTable();
    }

    public static string GetAssetPath(int modelID)
    {
        return mDic[modelID].AssetPath;
    }

    public static Model GetModel(int modelID)
    {
        return mDic[modelID];
    }
}

public class PropertyBar : MonoBehaviour
{
    protected UISprite foreground;
    protected UISprite hint;
    public int full = 1000;
    public int pxLength;
    protected bool isMax;

    public virtual void Load()
    {
        foreground = transform.FindChildWidget<UISprite>("Foreground");
        hint = transform.FindChildWidget<UISprite>("Increment");
        // A pxLength of zero or less means the foreground's width at load time is used as the full
        // length.
        if (pxLength <= 0)
        {
            pxLength = foreground.width;
        }
    }

    public void SetHintVisible(bool value)
    {
        if (hint != null)
        {
            hint.cachedGameObject.SetActive(value);
        }
    }

    /// <summary>
    /// For example, with full 1000 and pxLength 200, a value of 250 gives 50 px, 1500 is clamped to
    /// 200, and a negative value gives 0.
    /// </summary>
    protected int logicToPx(int value)
    {
        float share = (float)value / full;
        int px = (int)(share * pxLength);
        return Mathf.Clamp(px, 0, pxLength);
    }
}
