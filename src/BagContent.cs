/*
 * Shrinks a bag item's image to fit inside a BoxSize square without distorting it, right after the
 * base BonusContent sets the item up.
 */
using UnityEngine;

public class BagContent : BonusContent
{
    public static int BoxSize = 90;
    public override void Set(Img imgData, string name, string countStr)
    {
        // 图片大小调整，调整到BoxSize范围内且不变形                
                
        base.Set(imgData, name, countStr);
        ResizeInGrid();
    }

    void ResizeInGrid()
    {
        float p = 1;//占位图片上宽缩小程度后
        // Only images larger than the box shrink. For example, 180x90 gives p = min(0.5, 1) = 0.5,
        // so it becomes 90x45.
        if (img.width > BoxSize || img.height > BoxSize)
            p = Mathf.Min((float)BoxSize / img.width, (float)BoxSize / img.height);
        img.width = (int)(img.width * p);
        img.height = (int)(img.height * p);
    }
}
