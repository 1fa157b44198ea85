/*
 * Lays out a GameObject's direct children in one horizontal row with a fixed cellWidth step,
 * anchored by the container widget's pivot. Awake finds or creates the container widget and
 * derives maxCount from its width, or from the active UI width when isRestrict is off. Reposition
 * and AdjustContainer run Awake themselves if it has not run yet. GetChildList supplies the
 * children in hierarchy order for both: Reposition places at most maxCount of them, and
 * AdjustContainer then sizes the container to the span of their positions.
 */
using UnityEngine;

/// <summary>
/// RewardPresent or BitIconView 
/// </summary>
public class ContainerHLayout : MonoBehaviour 
{
    #region Member

    public UIWidget container;

    public int maxCount
    { get; private set; }

    private Transform containerTrans;
    public bool isRestrict = true;
    /// <summary>
    /// Set once Awake has run. While it is false, Reposition and AdjustContainer call Awake before
    /// doing anything else.
    /// </summary>
    private bool isCached; // init or failed
    public bool hideInactive = true;
    
    public int cellWidth = 72;

    UIWidget.Pivot pivot; 

    #endregion // end member

    #region Call
    /// <summary>
    /// Called by RewardPresent Show()
    /// UpdateLayout
    /// </summary>
    void Awake()
    { 
        if (container == null)
        {
            container = GetComponent<UIWidget>();

            if (container == null)
            {
                container = this.gameObject.AddComponent<UIWidget>();
                Debug.LogError("没有绑定Widget对象，自动生成");
            }
        }

        isCached = true;
        int width = 0;

        if (isRestrict)
        {
            width = container.width;
        }
        else
        { 
            width = UIManager.activeWidth;
        }
        
        // A cellWidth below 1 becomes 1, which keeps the division below from dividing by zero.
        cellWidth = Mathf.Clamp(cellWidth, 1, cellWidth);
        // Integer division floors the result: a 300-wide container with cellWidth 72 gives
        // maxCount 4.
        maxCount = (int)width / cellWidth;

        containerTrans = container.transform;
    }
    #endregion // end awake
      
    [ContextMenu("Execute")]
    /// <summary>
    /// 横向固定间距 排列
    /// </summary>
    public void Reposition()
    {
        if (!isCached)
        {
            Awake();
        }

        pivot = container.pivot;
        BetterList<Transform> childs = GetChildList();
        int count = childs.size;

        int moveCount = 0;
        // Children beyond maxCount keep their current positions. Only the first moveCount are
        // placed.
        if (count >= maxCount)
        { 
            moveCount = maxCount;
        }
        else
        { 
            moveCount = count;  
        }

        bool isResetFinished = true;
        Vector3 offsetStart = Vector3.zero;
        int offsetSign = 1;

        // Left starts half a cell right of the origin and steps right. Right starts half a cell
        // left and steps left. Center centres the row on the origin. Any other pivot starts at
        // zero and steps right. cellWidth / 2 is integer division, so 72 gives 36.
        switch (pivot)
        { 
            case UIWidget.Pivot.Left:  
                offsetStart.x += cellWidth / 2;
                offsetSign = 1; //! Right align:-1,Left:1,Center:1
                break;

            case UIWidget.Pivot.Right:
                offsetSign = -1;
                offsetStart.x -= cellWidth / 2;
                break;

            case UIWidget.Pivot.Center: 
                offsetSign = 1;
                offsetStart.x = GetCenterStart(moveCount, cellWidth);
                break;
        } Vector3 offsetVector = offsetStart;

        for (int i = 0; i < count; i++)
        {
            isResetFinished = i < moveCount;

            if (isResetFinished)
            {
                // Child i goes to start + i * sign * cellWidth. For example, Right pivot with
                // cellWidth 72 gives x = -36, -108, -180.
                childs[i].localPosition = offsetVector + i * offsetSign * cellWidth * Vector3.right;
            }
        }
    }

    /// <summary>
    /// Use for Tweening
    /// </summary>
    /// <returns></returns>
    public BetterList<Transform> GetChildList()
    {
        Transform tr = this.transform;
        BetterList<Transform> list = new BetterList<Transform>();

        for (int i = 0; i < tr.childCount; i++)
        {
            Transform child = tr.GetChild(i);

            // With hideInactive off, every child is listed, including inactive ones.
            if (!hideInactive || ( child && child.gameObject.activeSelf))
                list.Add(child);
        }
        return list;
    }

    /// <summary>
    /// 计算中心模式起始位置
    /// </summary>
    /// <param name="widgetCount"></param>
    /// <param name="widgetWidth"></param>
    /// <returns></returns>
    static float GetCenterStart(int widgetCount, int widgetWidth)
    {
        // For 4 cells of 72: offset = -2 * 72 + 36 = -108, giving x = -108, -36, 36, 108. For 3
        // cells: offset = -72, giving -72, 0, 72. Either way the row is centred on zero.
        bool oddType = ((widgetCount % 2) == 0) ? false : true;
        float offset = -(widgetCount / 2) * widgetWidth;

        if (!oddType)
        {
            offset += widgetWidth / 2;
        } 
        return offset;
    }

    [ContextMenu("Auto Match Childs")]
    public void AdjustContainer()
    {
        if (!isCached)
        {
            Awake();
        }

        BetterList<Transform> childs = GetChildList();
        // leftV and rightV start at the extreme float values so the first child sets both of them.
        float leftV = float.MaxValue;
        float rightV = float.MinValue;

        int i;
        Vector3 pos;
        // childs.size
        for (i = 0; i < childs.size; i++)
        {
            pos = childs[i].localPosition;
            if (pos.x < leftV)
            {
                leftV = pos.x;
            }
            if (pos.x > rightV)
            {
                rightV = pos.x;
            }
        }

        // The width is the distance between the outermost child centres, not between their outer
        // edges. The height is set to cellWidth.
        int contentWidth = (int)(rightV - leftV);

        // auto match Container
        if (container != null)
        {
            container.width = contentWidth;
            container.height = cellWidth;
        } 
    }

}
