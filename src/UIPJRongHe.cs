/*
 * Fusion panel in which the player fills every slot with parts of one color taken from the bag and
 * then fuses them. OnChoose rejects a full panel, a top-color part or a color mismatch, puts the
 * part in the first empty slot, takes one from the bag and looks up the cost for the color;
 * UnChoose returns a slotted part to the bag. OnAutoChoose picks the color and parts for the
 * remaining slots. OnRongHe hands a full panel to the effect, which calls RongHeNow to fuse and
 * reset. Init must run before the rest, since it sets slotCount, the save and the control.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.GiftBagPopObject;
using Holoville.HOTween;
using UnityEngine;

/// <summary>
/// 配件融合。
/// </summary>
public class UIPJRongHe : MonoBehaviour
{
    /// <summary>
    /// -1 means no color chosen; the checks treat any value above zero as chosen.
    /// </summary>
    private int chooseColor = -1;
    public List<RongHeSlot> slots;
    private int chooseCount;
    private PeiJianSave pjSave;
    private PJGlobal pjGlobal;
    public event Action choosedAny;
    private RongHeControl control;
    public int slotCount
    {
        get; private set;
    }
    public int ChooseColor
    {
        get
        {
            return chooseColor;
        }
    }
    private int topColor;
    public Cost cost;
    public RongHeEffect effect;

    private GiftBagPopObject m_GiftBagPopObject;

    public RongHeOption curOption
    {
        get { return control.o; }
    }

    /// <summary>
    /// 初始化：
    /// </summary>
    public void Init()
    {
        chooseCount = 0;
        slotCount = slots.Count;
        foreach (var slot in slots)
            slot.Init(UnChoose);
        if (pjSave == null)
            pjSave = Save.GetPeiJianData();

        var giftpops = CsvTable<GiftPopData>.GetTable();
        foreach (var gitfpop in giftpops)
        {
            // Only the first table row naming this panel creates the popup object; rules of one
            // type set its enabled flag from popRule 0 or 1, and rules of another type set its
            // maximum interval.
            if (gitfpop.Value.GfitPopUIName == "UIPJRongHe" && m_GiftBagPopObject == null)
            {
                m_GiftBagPopObject = new GiftBagPopObject(gitfpop.Value);
                if (GiftBagPopManager.Instance.m_GiftPopRulesMap == null)
                    break;
                var selectFactory = GiftBagPopManager.Instance.m_GiftPopRulesMap.GetEnumerator();
                while (selectFactory.MoveNext())
                {
                    if (selectFactory.Current.Value.type == 19)
                    {
                        if (selectFactory.Current.Value.popRule == 0)
                            m_GiftBagPopObject.m_IsEnable = false;
                        else if (selectFactory.Current.Value.popRule == 1)
                            m_GiftBagPopObject.m_IsEnable = true;
                    }
                    else if (selectFactory.Current.Value.type == 20)
                    {
                        m_GiftBagPopObject.setPopMaxInterval(selectFactory.Current.Value.popRule);
                    }
                }
            }
        }
        pjGlobal = PJGlobal.instance;
        control = new RongHeControl();
        int len = pjGlobal.colors.Length-1;
        // The last color in the global color list counts as the top color and cannot be fused.
        topColor = pjGlobal.colors[len];
        cost.Show(MoneyType.Coin, 0, true);
    }
    private void UnChoose(RongHeSlot slot)
    {
        if (!slot.isEmpty)
        {
            pjSave.InBag(slot.data.id, 1);
            slot.Clear();
            --chooseCount;
            // Emptying the last slot resets the color, zeroes the cost and hides the status hint.
            if (chooseCount <= 0)
            {
                chooseColor = -1;
                cost.Show(cost.type, 0, true);
                effect.status.isVisible = false;
            }
        }
    }

    /// <summary>
    /// 查找空插槽。
    /// </summary>
    /// <returns></returns>
    private int GetEmptySlot()
    {
        int id = -1;
        for (int i = 0; i < slots.Count; i++)
        {
            if (slots[i].isEmpty)
            {
                id = i;
                break;
            }
        }
        return id;
    }
    /// <summary>
    /// 选中触发。
    /// </summary>
    /// <param name="data"></param>
    public void OnChoose(BagPJ data)
    {
        if (chooseCount >= slotCount)
        {
            UINotify.Show("融合槽已经满了!");
            return;
        }
        if (data.color == topColor)
        {
            UINotify.Show("最高级的配件无法融合!");
            return;
        }
        if (chooseColor > 0 && chooseColor != data.color)
        {
            UINotify.Show("选择的配件颜色不一致");
            return;
        }
        int cellID = GetEmptySlot();
        // The first part fixes the color and raises choosedAny, which RongHeEffect uses to hide
        // the previous result.
        if (chooseCount <= 0)
        {
            chooseColor = data.color;
            effect.status.isVisible = true;
            if (choosedAny != null)
                choosedAny();
        }
        ++chooseCount;
        // The cost is looked up only while it reads zero, i.e. once per batch after a reset.
        if (cost.count <= 0)
        {
            RongHeOption o = control.GetColor(chooseColor);
            cost.Show((MoneyType)o.costType, o.cost, true);
        }
        slots[cellID].Show(data);
        pjSave.OutCell(data.cellID, 1);
    }

    /// <summary>
    /// 自动选择。
    /// </summary>
    public void OnAutoChoose()
    {
        List<BagPJ> pjs = pjSave.pjs;
        if (pjGlobal==null)
            pjGlobal=PJGlobal.instance;
        int needColor = -1;
        //取最低等级槽，或满槽后继续加就是最低等级;
        int needCount = slotCount;
        // A partly filled panel keeps its color and needs only the free slots; otherwise colors
        // are tried from second-highest down, e.g. colors 1 to 4 try 3, 2, 1, and if none has
        // enough parts the loop ends on the lowest color anyway.
        if (chooseColor > 0 && chooseCount < slotCount)
        {
            needColor = chooseColor;
            needCount = slotCount - chooseCount;
        }
        else
        {//从次高等级往下查找可融合的等级，顶级配件不参与：
            int len = pjGlobal.colors.Length - 2;
            for (int i = len; i >= 0; --i)
            {
                needColor = pjGlobal.colors[i];
                if (IsRongHeEnable(needColor, ref pjs))
                    break;
            }
        }

        if (needColor > 0)
        {
            var needs = pjs.Where(pj => pj.color == needColor);
            var choosed = needs.ToArray();
            //提取等级一致的配置，检验剩余是否可融合:
            int nowChooseCount;
            int selfCount = 0;
            for (int j = 0; j < choosed.Length; j++)
            {
                //这个等级的配件总数。
                selfCount += choosed[j].count;
            }
            // With 3 slots needed, 5 owned gives need 2 and picks 3; 2 owned gives need -1, picks
            // 2 and, with a slot still free, shows the gift offer or a shortage notice.
            int need = selfCount - needCount;

            if (need <= 0)
            {
                nowChooseCount = selfCount;
            }
            else
            {
                nowChooseCount = needCount;
            }
            if (nowChooseCount == 0 || nowChooseCount < needCount)
            {
                if (chooseCount < slotCount)
                {
                    UIGiftPayShow();
                }
            }

            int n = 0;
            // This branch moves to the next entry only once the current entry's count reaches
            // zero, and returns after nowChooseCount picks; the other branch takes one part from
            // each of the first nowChooseCount entries.
            if (choosed.Length < needCount || need <= 0)
            {
                for (int i = 0; i < choosed.Length; i++)
                {
                    while (choosed[i].count > 0)
                    {
                        ++n;
                        OnChoose(choosed[i]);
                        if (n >= nowChooseCount) return;
                    }
                }
            }
            else
            {
                for (int i = 0; i < nowChooseCount && need > 0; i++)
                {
                    OnChoose(choosed[i]);
                }
            }
        }
    }

    public void UIGiftPayShow()
    {
        if (m_GiftBagPopObject != null)
        {
            // The interval counter grows on every shortage, before IsCanActivePop decides between
            // the offer and the notice; without a popup object nothing is shown.
            m_GiftBagPopObject.CurPopInterval += 1;
            if (m_GiftBagPopObject.IsCanActivePop())
                m_GiftBagPopObject.UIGiftPayShow();
            else
                UINotify.Show("您的配件不足，请先获取更多配件!");
        }
    }

    /// <summary>
    /// 判定当前等级级随机合成是否满足条件。
    /// </summary>
    /// <param name="color"></param>
    /// <param name="pjs"></param>
    /// <returns></returns>
    private bool IsRongHeEnable(int color, ref List<BagPJ> pjs)
    {
        bool isEnable = false;
        int count = 0;
        for (int j = 0; j < pjs.Count; ++j)
        {
            if (pjs[j].color == color)
            {
                count += pjs[j].count;
                // True once the summed count of that color reaches slotCount.
                if (count >= slotCount)
                {
                    isEnable = true;
                }
            }
        }
        return isEnable;
    }
    /// <summary>
    /// 执行融合。
    /// </summary>
    public void OnRongHe()
    {
        // Fusion needs every slot filled.
        if (chooseCount >= slots.Count)
        {
            effect.Play();
        }
        else
        {
            //弹窗提示.....
            UINotify.Show("配件不足，无法融合!");
        }
    }

    /// <summary>
    /// 当前融合。
    /// </summary>
    /// <param name="resultPJ"></param>
    /// <returns></returns>
    public bool RongHeNow(out int resultPJ)
    {
        bool success = control.BeginRongHe(chooseColor, out resultPJ);
        // The slots are cleared separately by RongHeEffect's slot bursts; only the count, color
        // and cost are reset here.
        chooseCount = 0;
        chooseColor = -1;
        cost.Show(cost.type, 0, true);
        return success;
    }
    void OnApplicationPause(bool pause)
    {
        // Pausing or disabling puts every slotted part back into the bag.
        SaveRongHePJs();
    }
    void SaveRongHePJs()
    {
        for (int i = 0; i < slots.Count; ++i)
        {
            UnChoose(slots[i]);
        }
    }
    void OnDisable()
    {
        SaveRongHePJs();
    }
}
