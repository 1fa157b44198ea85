/*
 * Base icon component. Awake caches the component's own transform as groupTrans and finds its
 * "Content" sprite. pxPos, isVisible and obj all act on groupTrans. SetContent swaps the sprite,
 * optionally its atlas, and resizes it pixel-perfect at the given scale.
 */
using UnityEngine;

public class SimpleIcon : MonoBehaviour 
{
    // only not moved
    public UISprite imgBack;
    [HideInInspector]
    public UISprite imgContent;

    // Properties
    // Change
    protected Transform groupTrans;  

    #region Member

    public Vector3 pxPos
    {
        set { groupTrans.localPosition = value; }
    }

    public bool isVisible
    {
        get {return groupTrans.gameObject.activeSelf;}
        set {groupTrans.gameObject.SetActive(value);}
    }

    public GameObject obj
    {
        get {return groupTrans.gameObject;} 
    }

    #endregion // end member

    #region Call

    public virtual void Awake()
    {
        // groupTrans is assigned only inside this branch, so it is set only when imgContent starts
        // out null.
        if (imgContent == null)
        {  
            groupTrans = this.transform;
            imgContent = groupTrans.FindChildWidget<UISprite>("Content"); 
        } 
    }

    public void SetContent(string icon, float scale = 1f, UIAtlas atlas = null)
    {
        // A null or empty icon name leaves the sprite, the atlas and the size unchanged.
        if (!string.IsNullOrEmpty(icon))
        {
            imgContent.spriteName = icon;

            if (atlas != null)
            {
                imgContent.atlas = atlas; 
            }

            imgContent.MakePixelPerfect(scale); 
        }
    }

    #endregion // end call
}
