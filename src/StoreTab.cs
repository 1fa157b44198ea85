/*
 * Store tab that switches between two captured looks. Load finds the Name, Icon and Back widgets
 * under the group and saves their current sprites and color as the normal state. It derives the
 * highlighted state by appending _On to each sprite name, with white text. OnHighlight applies one
 * state or the other.
 */
using UnityEngine;
using System;
[Serializable]
public class StoreTab : Tab
{
    UISprite icon;
    UISprite back;
    UILabel lbName;
    TabState tabed;
    TabState notTab;
    public StoreTab()
    {
    }
    public override void Load(Action<Tab> clicked, TabData data)
    {
        base.Load(clicked, data);
        Transform tf = group.transform;
        lbName = tf.FindChildWidget<UILabel>("Name");
        icon = tf.FindChildWidget<UISprite>("Icon");
        back = tf.FindChildWidget<UISprite>("Back");
        notTab = new TabState();
        notTab.iconName = icon.spriteName;
        notTab.backName = back.spriteName;
        notTab.txtColor = lbName.color;
        tabed = new TabState();
        // For example, an icon named Coin becomes Coin_On, so each _On sprite must exist in the
        // atlas.
        tabed.iconName = GetTabed(notTab.iconName);
        tabed.backName = GetTabed(notTab.backName);
        tabed.txtColor = Color.white;
    }
    static string GetTabed(string name)
    {
        return string.Format("{0}_On", name);
    }
    public override void OnHighlight(bool value)
    {
        SetContent(value ? tabed : notTab);
    }
    void SetContent(TabState state)
    {
        lbName.color = state.txtColor;
        back.spriteName = state.backName;
        icon.spriteName = state.iconName;
    }
}
