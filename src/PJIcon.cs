using UnityEngine;

/// <summary>
/// Picture of a part: content shows the part's image, border is drawn in its grade's colour.
/// </summary>
public class PJIcon : MonoBehaviour
{
    public UISprite content;
    public UISprite border;

    public int id { get; private set; }

    public Color color
    {
        get { return border.color; }
    }

    /// <summary>
    /// Shows part pId at pSize pixels and returns its row.
    /// </summary>
    public PeiJian SetIcon(int pId, int pSize)
    {
        id = pId;
        PeiJian row = CsvTable<PeiJian>.GetRow(pId);
        Img img = CsvTable<Img>.GetRow(row.ImgID);
        content.atlas = UIGlobal.GetAltas(img.Altas);
        content.spriteName = img.Name;
        content.width = pSize;
        content.height = pSize;
        border.color = PJGlobal.instance.GetColor(row.Color).value;
        return row;
    }

    /// <summary>
    /// Makes pTarget show the same part.
    /// </summary>
    public void Paste(PJIcon pTarget)
    {
        pTarget.id = id;
        pTarget.content.atlas = content.atlas;
        pTarget.content.spriteName = content.spriteName;
        pTarget.border.color = border.color;
    }
}
