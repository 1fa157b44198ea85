/*
 * Tracks the operate mode: UpdateOperateMode applies the static mode on its first call and
 * afterwards only when it differs from curMode, which SetOperate records. Reset resets every item.
 */
using UnityEngine;

public class HandChange : MonoBehaviour
{
    public UIItem[] items;

    public static OperateMode mode { get; set; }
    UIItem activeItem;

    public Transform speedGroup;
    public Transform anchorL;
    public Transform anchorR;

    public void UpdateOperateMode()
    {
        if (isFirst)
        {
            isFirst = false;
            SetOperate(mode);
        }else if (mode != curMode)
        {
            SetOperate(mode);
        }
    }
    
    OperateMode curMode;
    
    void SetOperate(OperateMode mode)
    {
        curMode = mode;
    }

    public void Reset()
    {
        for (int i = 0; i < items.Length; i++)
        {
            items[i].Reset();
        }
    }

	bool isFirst = true;
}
