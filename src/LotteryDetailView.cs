/*
 * Prize catalogue page. On its first enable it takes pool 1 from the lottery manager and spreads
 * the creation of one display cell per justPresents entry across frames. Each OnInstantiate call
 * fills the next cell in order and repositions the grid.
 */
using UnityEngine;

public class LotteryDetailView: LotteryViewBase
{
	PersistPool<FloatBonus> pool;
	public UIGrid grid;
	bool isCached;
	public GameObject prefab;
	
	LotteryManager manager;
	LotteryGroup group;
	int index;

	public override void OnEnable ()
	{
		base.OnEnable ();

		// Setup runs once, and index keeps advancing across OnInstantiate calls without being
		// reset.
		if(isCached) return;
		isCached = true;
		pool = new PersistPool<FloatBonus>(prefab, grid.gameObject);

		manager = UIManager.GetUI<UILottery>().manager;
		group = manager[1];

		if(group!=null)
		{
			int total = 0;
			FrameInstantiate frame = view.AddComponent<FrameInstantiate>();
			frame.preloadFrames = 15;
			frame.destroyAfterLoad = true;

			total = group.justPresents.size;
			frame.Preload(total, OnInstantiate);
		}
	}

	void OnInstantiate()
	{
		PBonus bonus = group.justPresents[index];
		FloatBonus shot = pool.Generate();
		Prop prop = CsvTable<Prop>.GetRow(bonus.id);
		int imgID = prop.ImgID;
		Img img = CsvTable<Img>.GetRow(imgID);
		shot.content.Set(img, prop.Name, bonus.count);

		index++;

		grid.Reposition();
	}
}
