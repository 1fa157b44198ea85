/*
 * Binds a button so that each click calls the given callback with the stored name.
 */
using System;
using UnityEngine.UI;

public class UIEntry
{
    public Button btn;
    public string name;

    public UIEntry(string name, Button btn, Action<string> changeTo)
    {
        this.name = name;
        this.btn = btn;

        this.btn.onClick.AddListener(() => { changeTo(name); });
    }
}
