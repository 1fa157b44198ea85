/*
 * Keeps the parts bag as a list in which each stack's cellID is its position. InBag tops up
 * unfilled stacks of the id before opening new ones. OutBag and OutCell take parts away, and a
 * stack that empties is deleted, after which Load renumbers the rest. updateCell fires when only a
 * count changes, reloadBag when stacks are added or removed. Init or Load must run first, since
 * the other methods read pjs without a null check.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// The parts bag (saved): stacks of at most UIPJWindow.DuiDieMax parts of one id. reloadBag fires
/// when stacks come or go, updateCell when a stack's count changes.
/// </summary>
public class PeiJianSave : SaveBase
{
    public List<BagPJ> pjs;

    public event Action reloadBag;
    public event Action<BagPJ> updateCell;

    public override void Init()
    {
        base.Init();
        pjs = new List<BagPJ>();
    }

    /// <summary>
    /// Numbers the cells and takes each stack's grade from the PeiJian table.
    /// </summary>
    public void Load()
    {
        if (pjs == null)
        {
            pjs = new List<BagPJ>();
        }
        for (int i = 0; i < pjs.Count; i++)
        {
            // cellID must equal the list index, because OutCell uses it to find the stack.
            pjs[i].cellID = i;
            PeiJian row = CsvTable<PeiJian>.GetRow(pjs[i].id);
            if (row != null)
            {
                pjs[i].color = row.Color;
            }
        }
    }

    public bool IsOwn(int pId)
    {
        for (int i = 0; i < pjs.Count; i++)
        {
            if (pjs[i].id == pId && pjs[i].count > 0)
                return true;
        }
        return false;
    }

    public void InBag(int pId, int pCount)
    {
        bool newCell = false;
        // Stacks of the id below the cap fill first, in list order: a stack 4 short takes 4 of 10,
        // and the loop below opens a new stack for the other 6.
        for (int i = 0; i < pjs.Count && pCount > 0; i++)
        {
            BagPJ pj = pjs[i];
            if (pj.id == pId && pj.count < UIPJWindow.DuiDieMax)
            {
                int add = Math.Min(pCount, UIPJWindow.DuiDieMax - pj.count);
                pj.count += add;
                pCount -= add;
                if (updateCell != null)
                    updateCell(pj);
            }
        }
        PeiJian row = CsvTable<PeiJian>.GetRow(pId);
        while (pCount > 0)
        {
            BagPJ pj = new BagPJ();
            pj.id = pId;
            // A part missing from the table gets grade 0.
            pj.color = row != null ? row.Color : 0;
            pj.count = Math.Min(pCount, UIPJWindow.DuiDieMax);
            pj.cellID = pjs.Count;
            pCount -= pj.count;
            pjs.Add(pj);
            newCell = true;
        }
        if (newCell && reloadBag != null)
            reloadBag();
    }

    /// <summary>
    /// Takes pCount parts of pId from the bag, last stacks first.
    /// </summary>
    public void OutBag(int pId, int pCount)
    {
        // Walking from the end means OutCell's RemoveAt only shifts stacks already visited;
        // holding fewer than pCount takes all held.
        for (int i = pjs.Count - 1; i >= 0 && pCount > 0; i--)
        {
            if (pjs[i].id == pId)
            {
                int take = Math.Min(pCount, pjs[i].count);
                pCount -= take;
                OutCell(i, take);
            }
        }
    }

    public void OutCell(int pCellID, int pCount)
    {
        if (pCellID < 0 || pCellID >= pjs.Count)
        {
            return;
        }
        BagPJ pj = pjs[pCellID];
        pj.count -= pCount;
        if (pj.count > 0)
        {
            if (updateCell != null)
                updateCell(pj);
            return;
        }
        pj.count = 0;
        pjs.RemoveAt(pCellID);
        // Closes the gap in cellIDs left by the removed stack.
        Load();
        if (reloadBag != null)
            reloadBag();
    }
}
