/*
 * Paged bag view of the player's parts. OnLoad loads the save, subscribes to its reload and
 * cell-update events, and sizes pages from the bag layout. A reload event rebuilds at once when
 * the window is showing and otherwise sets isReload, so the next OnEnable rebuilds. Flipping
 * clamps the page, rebuilds, and updates the arrow buttons and page label. Disabling triggers the
 * RefleshSlots event with false.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 配件界面。
/// </summary>
public class UIPJWindow : UIPopup
{
    public const int Max = 99;
    public const int DuiDieMax = 99;

    public PJBag bag;
    private PeiJianSave save;
    private int curPage = 1, pageCount;
    private int onePage;
    public GameObject btnPrev;
    public GameObject btnNext;
    public UILabel lbPage;
    /// <summary>
    /// Starts true so the first enable builds the page.
    /// </summary>
    private bool isReload = true;

    public override void OnLoad()
    {
        base.OnLoad();
        save = Save.GetPeiJianData();
        save.Load();
        save.reloadBag += save_reflesh;
        save.updateCell += save_updateCell;
        bag.Init();
        onePage = bag.layout.Column * bag.layout.Row;
        // Rounded up: with a 5x4 page (20 cells), 99 entries give 5 pages, so every item can be
        // reached.
        pageCount = (Max + onePage - 1) / onePage;
    }

    private void save_updateCell(BagPJ data)
    {
        bag.UpdateCell(data);
    }

    void OnEnable()
    {
        if (isReload)
        {
            isReload = false;
            Reload();
        }
        UpdateFlipBtns();
    }

    void save_reflesh()
    {
        if (InShowing())
        {
            Reload();
        }
        else
        {
            isReload = true;
        }
    }

    void Reload()
    {
        bag.Clear();
        List<BagPJ> list = save.pjs;
        // E.g. page 2 with 20 cells per page starts at list index 20.
        int start = (curPage - 1) * onePage;
        int x = 0;
        int y = 0;
        for (int i = start; i < list.Count; i++)
        {
            bag.Add(x, y, list[i]);
            x += 1;
            if (x >= bag.layout.Column)
            {
                x = 0;
                y += 1;
                // Fills left to right, row by row, and stops after Row full rows.
                if (y >= bag.layout.Row)
                {
                    break;
                }
            }
        }
    }

    public void OnPrev()
    {
        Flip(-1);
    }
    public void OnNext()
    {
        Flip(1);
    }
    private void Flip(int offset)
    {
        curPage += offset;
        // Clamping keeps the page within 1..pageCount even if a button is pressed at an edge.
        curPage = Mathf.Clamp(curPage, 1, pageCount);
        Reload();
        UpdateFlipBtns();
    }
    private void UpdateFlipBtns()
    {
        // The first page hides the back button, the last page hides the forward button, and any
        // other page shows both.
        if (curPage == 1)
        {
            btnPrev.SetActive(false);
            btnNext.SetActive(true);
        }
        else if (curPage == pageCount)
        {
            btnNext.SetActive(false);
            btnPrev.SetActive(true);
        }
        else
        {
            btnPrev.SetActive(true);
            btnNext.SetActive(true);
        }
        lbPage.text = string.Format("{0}/{1}", curPage, pageCount);
    }

    void Start()
    {

    }

    void Update()
    {

    }

    void OnDisable()
    {
        EventManager.TriggerEvent(EventKey.RefleshSlots, false);
    }
}
