/*
 * Selectable cell for the equipment tab grids. OnClick passes the cell itself to willSel. Selected
 * toggles the sel marker and switches the imgHuaWen background sprite between two names.
 */
using UnityEngine;

public class QuickGrid : MonoBehaviour 
{
    public GameObject sel;

    public UISprite imgEquip;
    public UISprite imgHuaWen;

    public UILabel lbName;
    public UILabel lbLv;
    /// <summary>
    /// equip id used, not index
    /// </summary>
    [HideInInspector]
    public int id;
    public System.Action<QuickGrid> willSel;

    public void OnClick()
    {
        if (willSel != null)
        {
            willSel(this);   
        }
    }

    public virtual void Selected(bool value = true)
    {  
        sel.SetActive(value);
        imgHuaWen.spriteName = value ? "DiWen2" : "DiWen";
    } 

    public virtual void Enable(bool value)
    {
        // Only the collider is switched, so a disabled cell stops receiving clicks but keeps its
        // look.
        this.collider.enabled = value;
    }
}
