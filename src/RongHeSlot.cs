using System;
using UnityEngine;

/// <summary>
/// One fusion slot: shows the part put in it; a click takes the part out again (the callback given
/// to Init).
/// </summary>
public class RongHeSlot : MonoBehaviour
{
    public PJIcon icon;

    public BagPJ data { get; private set; }

    public bool isEmpty
    {
        get { return data == null; }
    }

    public void Init(Action<RongHeSlot> pClick)
    {
        UIEventListener.Get(gameObject).onClick = (obj) => pClick(this);
        Clear();
    }

    public void Show(BagPJ pData)
    {
        data = pData;
        icon.SetIcon(pData.id, icon.content.width);
        icon.gameObject.SetActive(true);
    }

    public void Clear()
    {
        data = null;
        icon.gameObject.SetActive(false);
    }
}
