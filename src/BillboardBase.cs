/*
 * Base for a paged ranking board. Subclasses turn RankGetResponce rows into BoardDataBase rows
 * through one of the static Add helpers, which push the whole batch into the shared
 * EndlessManagerBase list. Each visible bar is then filled through manager_setContent. The next
 * page number comes from how many rows the manager already holds, and isRequest blocks a new page
 * request while it is set. LoadLocal seeds an empty list from a JSON file at localPath.
 */
using System.IO;
using UnityEngine;

public abstract class BillboardBase : MonoBehaviour
{
    public int maxPage = 3;
    public EndlessManagerBase manager;
    protected bool isRequest;
    private UICoroutine waitRequest;
    protected string localPath;
    private bool isReadLocal;
    protected int netPage;
    protected bool isNetConnect;

    private void Awake()
    {
        // The row-filling callback is hooked in Awake, so manager must already be assigned when
        // the object wakes; a null manager throws here.
        manager.setContent += manager_setContent;
    }

    private void Request()
    {
        // Full pages already held, by integer division. With OnePage 10, 25 rows give tPage 2,
        // which is below maxPage 3, so page 3 is requested next.
        int tPage = manager.datas.Count / BoardGlobal.OnePage;
        if (tPage < maxPage && !isRequest)
        {
            isRequest = true;
            tPage += 1;
            BeginRequest(tPage);
        }
    }
    protected virtual void OnEnable() { }
    protected bool LoadLocal()
    {
        // The file only seeds an empty list; once rows exist it is ignored and false is returned.
        if (manager.datas.Count > 0)
        {
            return false;
        }
        if (File.Exists(localPath))
        {
            string json = File.ReadAllText(localPath);
            // The file holds a JSON array of responses, which replaces the list contents through
            // the subclass's Add.
            var rows = JsonManager.StringToObjects<RankGetResponce>(json);
            this.Add(rows, true);
            return true;
        }
        return false;
    }
    protected virtual void BeginRequest(int page)
    {
        // Subclasses that override this without calling base leave netPage unchanged.
        netPage = page;
    }

    protected abstract void Add(RankGetResponce[] datas, bool isReplace);

    /// <summary>
    /// Each response's optional info string is parsed as a NetSave, and a null info gives a null
    /// save. Rows keep the input order, and the batch reaches the manager in a single call with
    /// isReplace passed through.
    /// </summary>
    public static void Add<T>(EndlessManagerBase manager, RankGetResponce[] datas, bool isReplace = false) where T : BoardDataBase, new()
    {
        BoardDataBase[] eDatas = new BoardDataBase[datas.Length];
        for (int i = 0; i < datas.Length; ++i)
        {
            var object_data = datas[i];
            NetSave save = null;
            if (object_data.info == null)
            {
                save = null;
            }
            else {
             save = JsonManager.StringToObject<NetSave>(object_data.info);
            }

            var row = new T();
            row.Fill(object_data, save);
            eDatas[i] = row;
        }
        manager.Add(eDatas, isReplace);
    }

    /// <summary>
    /// Unlike Add, this calls the one-argument Fill, so info is never parsed.
    /// </summary>
    public static void AddContestBillBoard<T>(EndlessManagerBase manager, RankGetResponce[] datas, bool isReplace = false) where T : BoardDataBase, new()
    {
        BoardDataBase[] eDatas = new BoardDataBase[datas.Length];
        for (int i = 0; i < datas.Length; ++i)
        {
            var d = datas[i];
            var row = new T();
            row.Fill(d);
            eDatas[i] = row;
        }
        manager.Add(eDatas, isReplace);
    }

    /// <summary>
    /// Same body as AddContestBillBoard.
    /// </summary>
    public static void AddUnlimitBillBoard<T>(EndlessManagerBase manager, RankGetResponce[] datas, bool isReplace = false) where T : BoardDataBase, new()
    {
        BoardDataBase[] eDatas = new BoardDataBase[datas.Length];
        for (int i = 0; i < datas.Length; ++i)
        {
            var d = datas[i];
            var row = new T();
            row.Fill(d);
            eDatas[i] = row;
        }
        manager.Add(eDatas, isReplace);
    }
    protected abstract void manager_setContent(GameObject barObj, EndlessData data);
    void OnDisable() { }

}
