/*
 * Lays out a fixed grid of bag cells and binds part stacks to them. Init builds Column × Row
 * hidden cells once, each with its own click handler. Add shows a stack at an (x, y) slot,
 * UpdateCell refreshes or hides the cell holding a given stack, and Clear empties every cell.
 * m_Cells and m_Datas are parallel lists indexed by slot in row order. Init must run before Add,
 * Clear or UpdateCell, since they use those lists.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The grid of the parts bag: cells made from cellPrefab (a PJIcon with a "Count" label) laid out
/// layout.Column by layout.Row, cellSize apart. Clicking a cell hands its stack to the fusion
/// panel, which Init readies too.
/// </summary>
public class PJBag : MonoBehaviour
{
    [System.Serializable]
    public class Layout
    {
        public int Column = 5;
        public int Row = 4;
    }

    public Layout layout = new Layout();
    public Vector2 cellSize = new Vector2(110, 110);
    public GameObject cellPrefab;
    public UIPJRongHe rongHe;

    private List<PJIcon> m_Cells;
    private List<BagPJ> m_Datas;

    public void Init()
    {
        // A second call returns here, so the cells are not built twice.
        if (m_Cells != null)
        {
            return;
        }
        m_Cells = new List<PJIcon>();
        m_Datas = new List<BagPJ>();
        int count = layout.Column * layout.Row;
        for (int i = 0; i < count; i++)
        {
            GameObject go = NGUITools.AddChild(gameObject, cellPrefab);
            // With Column 5 and cellSize 110, i = 7 lands at column 2, row 1: x = 220, y = -110,
            // since rows go downward.
            go.transform.localPosition = new Vector3(i % layout.Column * cellSize.x, -(i / layout.Column) * cellSize.y, 0);
            // Each handler captures its own copy of the index, not the shared loop variable.
            int index = i;
            UIEventListener.Get(go).onClick += (obj) => OnClickCell(index);
            go.SetActive(false);
            m_Cells.Add(go.GetComponent<PJIcon>());
            // A null entry keeps m_Datas the same length as m_Cells.
            m_Datas.Add(null);
        }
        rongHe.Init();
    }

    public void Clear()
    {
        for (int i = 0; i < m_Cells.Count; i++)
        {
            m_Datas[i] = null;
            m_Cells[i].gameObject.SetActive(false);
        }
    }

    public void Add(int x, int y, BagPJ data)
    {
        // Row order with no range check: x past Column - 1 spills into the next row, and a slot
        // past the grid throws.
        int index = y * layout.Column + x;
        m_Datas[index] = data;
        m_Cells[index].SetIcon(data.id, (int)cellSize.x);
        m_Cells[index].gameObject.SetActive(true);
        SetCount(index);
    }

    public void UpdateCell(BagPJ data)
    {
        // A stack not placed in any cell is ignored.
        int index = m_Datas.IndexOf(data);
        if (index < 0)
        {
            return;
        }
        // A used-up stack frees its cell and hides it.
        if (data.count <= 0)
        {
            m_Datas[index] = null;
            m_Cells[index].gameObject.SetActive(false);
            return;
        }
        SetCount(index);
    }

    private void SetCount(int index)
    {
        Transform label = m_Cells[index].transform.FindChild("Count");
        if (label != null)
        {
            label.GetComponent<UILabel>().text = m_Datas[index].count.ToString();
        }
    }

    private void OnClickCell(int index)
    {
        // Clicks on empty cells do nothing.
        if (m_Datas[index] != null && rongHe != null)
        {
            rongHe.OnChoose(m_Datas[index]);
        }
    }
}
