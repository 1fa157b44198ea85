/*
 * Fills a grid with achievement rows when the UI loads, and Start also calls OnLoad. It finds the
 * grid under a "Grid" child if none is assigned and takes a named pool from PoolManager. It builds
 * preloadAmount entries, spawns one prefab per entry, shows its data, places it under the grid and
 * finally has the grid sort the rows.
 */
using UnityEngine;
using PathologicalGames;

public class UIAchievement : UIBase
{
    public UIBetterGrid betterGrid;
    public Transform achievePrefab;
    public string poolName = "UIPool";
    public int preloadAmount = 100;

    SpawnPool pool;

    Transform group;

    void Start()
    {
       OnLoad();
    }

    #region UIBase
    public override void OnLoad()
    {
        base.OnLoad();

        if (betterGrid == null)
        {
            betterGrid = transform.FindChild("Grid").GetComponent<UIBetterGrid>();
        }
        group = betterGrid.transform;

        //加载出对象池
        pool = PoolManager.Pools[poolName];

        //获取当前展开的技能显示物们
        var datas = new AchievementManager(preloadAmount);

        for (int i = 0; i < preloadAmount; i++)
        {
            Transform nodeTrans = pool.Spawn(achievePrefab);
            Achievement ar = nodeTrans.GetComponent<Achievement>();
            ar.Show(datas.datas[i]);
            Addchild(nodeTrans, group);
        }

        // Runs after all rows are parented, so the grid lays out the full set at once.
        betterGrid.SortBasedOnScrollMovement();
    }
    #endregion

    void Update()
    {
       
    }

    /// <summary>
    /// The spawned transform is reset to the grid's origin at unit scale and gets the grid's layer,
    /// so only the grid sorting decides where it goes.
    /// </summary>
    static void Addchild(Transform child, Transform parent)
    {
        child.parent = parent;
        child.localPosition = Vector3.zero;
        child.localRotation = Quaternion.identity;
        child.localScale = Vector3.one;
        child.gameObject.layer = parent.gameObject.layer;
    }
}
