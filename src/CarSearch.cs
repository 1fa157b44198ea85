/*
 * Car stat records and per-level value generators. CarProperty holds a stat set and merges in
 * another set's non-zero values, and CarEnhanceProperty adds level, pt and price. The
 * UpgradeFieldBase subclasses turn table text into a value per level: linear growth, a constant,
 * or level:value pairs with gaps filled.
 */
using System;
using UnityEngine;
using System.Globalization;

/// <summary>
/// 倍率
/// </summary>
public class CarProperty
{
    public int ms;
    public int acc;
    public int atk;
    public int def;
    public int hp;
    public int oil;
    public float oilsave;
    public int danqi;
    public float danqifill;
    public int ot;
    public float lrspeed;
    public float lrdriftspeed;

    public virtual void Merge(CarProperty data)
    {
        Upgrade(ref ms, data.ms);
        Upgrade(ref acc, data.acc);
        Upgrade(ref atk, data.atk);
        Upgrade(ref def, data.def);
        Upgrade(ref hp, data.hp);
        Upgrade(ref oil, data.oil);
        Upgrade(ref oilsave, data.oilsave);
        Upgrade(ref danqi, data.danqi);
        Upgrade(ref danqifill, data.danqifill);
        Upgrade(ref ot, data.ot);
        Upgrade(ref lrspeed, data.lrspeed);
        Upgrade(ref lrdriftspeed, data.lrdriftspeed);
    }
    /// <summary>
    /// A zero incoming value means unset and keeps the current one; any other value replaces it.
    /// Example: cur 120 with next 0 stays 120, and with next 150 becomes 150.
    /// </summary>
    void Upgrade(ref int cur, int next)
    {
        if (next == 0 && cur != next) return;
        if (next != cur)
        {
            cur = next;
        }
    }
    void Upgrade(ref float cur, float next)
    {
        if (next == 0 && cur != next) return;
        if (next != cur)
        {
            cur = next;
        }
    }
}

/// <summary>
/// 强化相关数据
/// </summary>
public class CarEnhanceProperty : CarProperty
{
    public int lv;
    public int pt;
    public int price;

    public override void Merge(CarProperty data)
    {
        base.Merge(data);
        // lv, pt and price are copied only from another CarEnhanceProperty, and they are copied
        // even when zero.
        CarEnhanceProperty c = data as CarEnhanceProperty;
        if (c != null)
        {
            lv = c.lv;
            pt = c.pt;
            price = c.price;
        }
    }
}

public abstract class UpgradeFieldBase
{
    public const char DouHao = ',';
    public const char MaoHao = ':';
    public const char XingHao = '*';
    /// <summary>
    /// Split treats all three separators alike, so "10,100:5" and "10:100*5" give the same parts.
    /// </summary>
    public static char[] Seq = { DouHao, MaoHao, XingHao };
    public abstract int maxLevel { get; }
    public abstract float Get(int lv);
}
/// <summary>
/// 线性等级属性
/// </summary>
public class LinearField : UpgradeFieldBase
{
    public float start;
    public int totalLv;
    public float increment;

    /// <summary>
    /// Expects at least three parts: total levels, start value and increment. A part that fails to
    /// parse stays 0.
    /// </summary>
    public LinearField(string data)
    {
        string[] _datas = data.Split(Seq);
        int.TryParse(_datas[0], out totalLv);
        float.TryParse(_datas[1], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out start);
        float.TryParse(_datas[2], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out increment);
    }

    /// <summary>
    /// The level is clamped to 1..totalLv. Example with start 100, increment 5 and totalLv 10:
    /// Get(3) = 110, Get(0) = 100, Get(20) = 145.
    /// </summary>
    public override float Get(int lv)
    {
        lv = Mathf.Clamp(lv, 1, totalLv);
        return start + (lv - 1) * increment;
    }
    public override int maxLevel
    {
        get
        {
            return totalLv;
        }
    }
}
/// <summary>
/// 恒定值（以前叫做非线性成长值）
/// </summary>
public class ConstantField : UpgradeFieldBase
{
    public float value;
    int max;
    public ConstantField(int maxLv, float value)
    {
        this.value = value;
        max = maxLv;
    }
    /// <summary>
    /// Returns the same value at every level; maxLevel only reports the stored count.
    /// </summary>
    public override float Get(int lv)
    {
        return value;
    }
    public override int maxLevel
    {
        get
        {
            return max;
        }
    }
}
/// <summary>
/// 独立等级属性，相邻lv之间缺失的等级沿用前一级的属性值
/// 比如：1:100,3:200.那么将产生2:100的属性值
/// </summary>
public class LVField : UpgradeFieldBase
{
    public class Data
    {
        public int lv;
        public float value;
    }
    BetterList<Data> values;
    /// <summary>
    /// Each lv:value entry is added, followed by copies of its value for each missing level before
    /// the next entry. For example, 1:100 and 3:200 give 1:100, 2:100, 3:200. If the next level is
    /// not higher, no fillers are added.
    /// </summary>
    public LVField(string[] datas)
    {
        int size = datas.Length;
        values = new BetterList<Data>();
        Data head, tail;
        for (int i = 0; i < size; i++)
        {
            values.Add(Load(datas[i]));
            if(i<size-1)
            {
                head =Load(datas[i]);
                tail = Load(datas[i+1]);
                int lv = head.lv;
                int space = tail.lv - head.lv - 1;
                for(int j=0;j< space; j++)
                {
                    lv++;
                    var newlv = new Data();
                    newlv.lv = lv;
                    newlv.value = head.value;
                    values.Add(newlv);
                }
            }
        }
    }

    protected virtual Data Load(string metaData)
    {
        var divides = metaData.Split(Seq);
        Data data = new Data();
        int.TryParse(divides[0], out data.lv);
        float.TryParse(divides[1], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out data.value);
        return data;
    }

    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    protected virtual void CheckData(Data data,string meta)
    {
        if(data.lv == 0 || data.value == 0)
        {
            UnityEngine.Debug.LogError(meta + "可能填写错误");
        }
    }

    /// <summary>
    /// Looks up by list position, not by the stored lv, so positions match levels only when the
    /// first entry is level 1.
    /// </summary>
    public override float Get(int lv)
    {
        lv = Mathf.Clamp(lv, 1, values.size);
        return values[lv - 1].value;
    }
    public override int maxLevel
    {
        get
        {
            return values.size;
        }
    }
}
