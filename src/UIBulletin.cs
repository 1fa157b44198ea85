/*
 * Popup with a title and clipped content. It records the panel's starting position on load and
 * restores that position, with a zero clip offset, on every enable, so reopened content starts
 * unscrolled.
 */
using System.Xml;
using UnityEngine;

///<summary>
///主界面公告按钮
///</summary>
public class UIBulletin : UIPopup
{
    public UILabel titleLabel;
    public UILabel contentLabel;

    Vector3 srcPos;
    public override void OnLoad()
    {
        base.OnLoad();
        srcPos = panel.transform.localPosition;
    }

    void OnEnable()
    {
        panel.clipOffset = Vector2.zero;
        panel.transform.localPosition = srcPos;
    }

    public void Replace(XmlNode root) 
    {
        titleLabel.text = XMLManager.GetStr(root, "title",string.Empty);
        int size = XMLManager.GetInt(root, "fontSize", 30);
        contentLabel.fontSize = size;
        contentLabel.text = XMLManager.GetStr(root, "content",string.Empty);
    }

    public override void OnHide()
    {
        OnPopOut();
        base.OnHide();
    }


    public int ContentFontSize
    {
        set
        {
            // Example: 0 or -5 becomes 25, while 30 stays 30.
            if (value <= 0)
            {
                value = 25;
            }
            contentLabel.fontSize = value;
        }
    }

    /// <summary>
    /// InfoPopControl sets the label text before calling this, so the collider matches the new
    /// content size.
    /// </summary>
    public void FixCollider()
    {
        contentLabel.ResizeCollider();
    }
}
