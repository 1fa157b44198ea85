using System;
using UnityEngine;

/// <summary>
/// 产出地条目 of the drop popup: shows one place ("chapter-level" and the level's kind) and, when
/// that level is open, jumps to it on the map when clicked.
/// </summary>
public class DropEntry : MonoBehaviour
{
    public UILabel lbPlace;
    public event Action<int, int> jump;

    private DropPlace m_Place;
    private bool m_IsOpened;

    public void Show(DropPlace pPlace, bool pIsOpened)
    {
        m_Place = pPlace;
        m_IsOpened = pIsOpened;
        lbPlace.text = string.Format("{0}-{1} {2}", pPlace.chapter, pPlace.level, pPlace.race);
    }

    void OnClick()
    {
        if (m_IsOpened && jump != null)
        {
            jump(m_Place.chapter, m_Place.level);
        }
    }
}
