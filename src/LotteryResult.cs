/*
 * Popup that lists draw results. OnLoad creates a cell pool under the container, and Show fills
 * one pooled cell per prize. Each filled cell also grants its item to the player, so every Show
 * call grants what it lists.
 */
using UnityEngine;

public class LotteryResult:UIPopup
{
    public UIWidget container;
	public GameObject prefab;
	private UIWidget cell;
	private PersistPool<FloatBonus> pool;
 	public UIGrid grid;

    public override void OnLoad()
    {
        base.OnLoad();

        if (cell == null)
		{
			cell = prefab.GetComponent<UIWidget>();
		}
		pool = new PersistPool<FloatBonus>(prefab, container.cachedGameObject);
    }

	public void Show(BetterList<PBonus> bonuses)
	{
		int length = bonuses.size;
        
        // A single prize sits at the container's origin; several prizes are laid out by the grid
        // on its next update.
        if(length == 1)
        {
            FloatBonus bonus = pool.Generate();
            bonus.transform.localPosition = Vector3.zero;
            Set(bonus,bonuses[0]);
        }
        else
        {
		    for(int i=0;i<length;i++)
		    {
			    FloatBonus bonus = pool.Generate();
                Set(bonus,bonuses[i]);
            }

            grid.repositionNow = true;
            
		}

        OnPopIn();
	}

	/// <summary>
	/// Looks up the item and its image by id, fills the cell with image, name and count, then adds
	/// the item to the player's inventory.
	/// </summary>
	public static void Set(FloatBonus bonus, PBonus data)
	{
		Prop prop = CsvTable<Prop>.GetRow(data.id);
		int imgID = prop.ImgID;
		Img img = CsvTable<Img>.GetRow(imgID);
		bonus.content.Set(img, prop.Name, data.count);

		//数据存储
		UIGlobal.OwnSingleProp(data.id , data.count , "抽奖获取");
	}

	public void Clear()
	{
		pool.Destroy();
	}

	void OnDisable()
	{
		pool.OnDisable();
	}
}
