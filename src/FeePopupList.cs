/*
 * Drop-down picker for a fee, which is a currency type and an amount. Load stores the choices and
 * shows the current one on the choose object. The first OnClick builds one row per fee under the
 * table, each wired to OnChange, and every open highlights the row holding the selected Fee
 * instance. Picking a row moves the highlight, updates the shown choice, raises onChange and hides
 * the group.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Fee
{
    public int type;
    public int count;

    public Fee() { }
    public Fee(Fee instance)
    {
        type = instance.type;
        count = instance.count;
    }

    /// <summary>
    /// Two Fees are equal when type and count match; a null or non-Fee argument is unequal.
    /// </summary>
    public override bool Equals(object obj)
    {
        Fee cur = obj as Fee;
        if (cur == null)
        {
            return false;
        }
        else if (cur.count == count && type == cur.type)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public override int GetHashCode()
    {
        return base.GetHashCode();
    }
}

public class FeeOptionBase
{

    public Fee fee { get; private set; }
    public GameObject obj { get; private set; }
    private Cost cost;

    public FeeOptionBase(GameObject instance,Fee fee)
    {
        obj = instance;
        cost = instance.GetComponent<Cost>();
        Update(fee);
    }

    public void Update(Fee data){
        fee = data;
        // The int type is cast directly to MoneyType for the Cost display.
        cost.Show((MoneyType) (data.type), data.count,true);
    }

    public bool IsSame(FeeOptionBase other)
    {
        // Fee does not overload ==, so this compares references, and only the same Fee instance
        // counts as the same.
        return other.fee == fee;
    }
}

public class FocusFeeOption : FeeOptionBase
{
    private UISprite back;

    public FocusFeeOption(GameObject instance,Fee fee) : base(instance,fee)
    {
        back = instance.GetComponent<UISprite>();
    }

    public void OnFocus(bool value)
    {
        // White marks the focused row and black marks the rest.
        back.color = !value ? Color.black : Color.white;
    }
}

public class FeePopupList : MonoBehaviour
{
    /// <summary>
    /// Throws until Load has set a selection.
    /// </summary>
    public Fee selectedFee {
        get { return selectedOption.fee; }
    }

    private List<Fee> fees;

    public int cellHeight;
    public GameObject prefab;
    public GameObject group;
    public UITable table;
    public UISprite background;

    private bool isOpened;

    private bool isCached;

    private BetterList<FocusFeeOption> options;
    private FocusFeeOption last;

    private FeeOptionBase selectedOption;
    public GameObject choose;

    public event System.Action onChange;

	private void Awake()
	{
        
	}

    public void Load(Fee current, params Fee[] options)
    {
        // A call with no options leaves the previous fees and selection untouched.
        if(options.Length <= 0)
        {
            return;
        }
        if(fees == null)
        {
            fees = new List<Fee>();
        }

        fees.Clear();
        fees.AddRange(options);

        Init(current);
    }

    private Fee Init(Fee current)
    {
        // Matches by reference, so current must be one of the passed Fee objects; otherwise the
        // first option is selected.
        current = fees.Find((one) => { return current == one; });

        if (current == null)
        {
            current = fees[0];
        }

        selectedOption = new FeeOptionBase(choose, current);
        return current;
    }

    public void OnClick()
    {
        if (!isOpened)
		{
            isOpened = true;
            // Rows are built only once, so a later Load with different fees keeps the old rows.
            if(options == null)
            {
                options = new BetterList<FocusFeeOption>();
                cellHeight = prefab.GetComponent<UIWidget>().height;
                var count = fees.Count;
                var parent = table.gameObject;
                for (int i = 0; i < count; ++i)
                {
                    var one = fees[i];

                    var go = NGUITools.AddChild(parent, prefab);
                    UIEventListener.Get(go).onClick += OnChange;
                    var foption = new FocusFeeOption(go, one);
                    options.Add(foption);
                }
                // Example: 3 rows of height 40 with a table padding y of 4 give a background of 3
                // * 44 = 132.
                background.height = count * (cellHeight + (int)table.padding.y);
                table.Reposition();
            }
            
            bool focus = false;
            for (int i = 0; i < options.size; ++i)
            {
                focus = options[i].fee == selectedOption.fee;
                if (focus)
                {
                    last = options[i];
                }
                options[i].OnFocus(focus);
            }

            group.SetActive(true);
		}
	}

    private void OnChange(GameObject obj)
    {
        // If no row matches the clicked object, the selection is not updated, but the list still
        // closes.
        for (int i = 0; i < options.size; ++i)
        {
            if (options[i].obj == obj)
            {
                last.OnFocus(false);
                options[i].OnFocus(true);

                last = options[i];
                selectedOption.Update(last.fee);

                if (onChange != null)
                {
                    onChange();
                }
                break;
            }
        }
        Close();
    }

    private void Close()
    {
        isOpened = false;
        group.SetActive(false);
	}
}
