/*
 * Turns horizontal drags of a knob inside its parent background into Left and Right press and
 * release callbacks through onPressed. Start measures the free travel from the two widget widths.
 * OnDrag moves and clamps the knob and reports direction changes. OnDragEnd recentres the knob and
 * releases the last direction.
 */
using UnityEngine;

/// <summary>
/// 竞技赛手柄的水平部分
/// </summary>
public class HorizontalJoystick : OperateStyle
{
    /// <summary>
    /// 摇杆组成的背景
    /// </summary>
    private Transform back;
    /// <summary>
    /// 可以移动的中心
    /// </summary>
    private Transform center;

    /// <summary>
    /// 中心在背景中的位置
    /// </summary>
    private Vector3 defCenterPos;

    /// <summary>
    /// 中心偏离背景边缘的最大距离
    /// </summary>
    private int maxOffset;

    public float horizontal
    {
        get { return center.localPosition.x / maxOffset; }
    }

    private MoveType lastMove;

    private MoveType curMove;


    protected override void Start()
    {
        center = this.transform;
        back = center.parent;
        var backWidth = back.GetComponent<UIWidget>().width;
        var centerWidth = center.GetComponent<UIWidget>().width;
        // Example: a 200 wide background and a 60 wide knob give 70, so horizontal ranges from -1
        // to 1.
        maxOffset = (backWidth - centerWidth) / 2;
        defCenterPos = center.localPosition;
    }

    /// <summary>
    /// 放下中心
    /// </summary>
    private void Drop()
    {
        center.localPosition = defCenterPos;
    }

    /// <summary>
    /// 拖动事件响应函数
    /// </summary>
    /// <param name="delta"></param>
    public void OnDrag(Vector2 delta)
    {
        // Drags from any other touch id are ignored.
        if(UICamera.currentTouchID == -1 || UICamera.currentTouchID == 0)
        {
            Vector3 pos = center.localPosition;
            pos.x += delta.x;
            pos.x = Mathf.Clamp(pos.x, -maxOffset, maxOffset);

            center.localPosition = pos;
            SetMove(ref curMove, horizontal);

            // When the direction changes, the old one is released before the new one is pressed,
            // so at most one direction is held.
            if (lastMove != curMove)
            {
                if(lastMove != MoveType.None)
                {
                    onPressed(lastMove, false);
                }
                if (onPressed != null)
                {
                    onPressed(curMove, true);
                }
                lastMove = curMove;
            }
        }
    }

    /// <summary>
    /// 根据比例设置类型
    /// </summary>
    private void SetMove(ref MoveType type, float h)
    {
        // At exactly 0 the type keeps its previous value.
        if(h > 0)
        {
            type = MoveType.Right;
        }
        else if(h < 0)
        {
            type = MoveType.Left;
        }
    }

    /// <summary>
    /// 拖动结束
    /// </summary>
    public void OnDragEnd()
    {
        Drop();
        onPressed(curMove, false);
        lastMove = curMove = MoveType.None;
    }
}
