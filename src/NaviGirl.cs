/*
 * NaviGirlbase shows a navigation girl as locked or unlocked. Focus tints her white when owned and
 * dark grey otherwise, through the overridable Fade. NaviGirl applies the tint to each Uni2DSprite
 * part under its first child. It also keeps that child's Animator off until the girl is first
 * shown unlocked. Load must run before Focus, Fade, color or Standby, because parts and animator
 * are set there.
 */
using UnityEngine;

/// <summary>
/// 导航女郎
/// </summary>
public class NaviGirlbase : MonoBehaviour
{
    [HideInInspector]
    public Transform mtrans;
    static protected Color UnlockColor = Color.white;
    /// <summary>
    /// Each channel is 30/255, about 0.118.
    /// </summary>
    static protected Color lockColor = new Color(30 / 255f, 30 / 255f, 30 / 255f);
    /// <summary>
    /// isFirst makes the first Focus apply a tint even when owned matches the default unlockStatus
    /// of true. After that, Focus repaints only on a change, so Focus(true) twice tints once.
    /// </summary>
    private bool isFirst = true;
    private bool unlockStatus = true;

    public virtual Color color
    {
        get
        {
            return Color.white;
        }
    }

    public virtual void Load()
    {
        if (mtrans == null)
        {
            mtrans = transform;
        }
    }

    public virtual void Fade(Color value)
    {

    }

    public void Focus(bool owned)
    {
        if (isFirst)
        {
            isFirst = false;
            UpdateFocus(owned);
        }
        else if (unlockStatus != owned)
        {
            UpdateFocus(owned);
        }
    }

    protected virtual void UpdateFocus(bool value)
    {
        unlockStatus = value;
        Fade(unlockStatus ? UnlockColor : lockColor);
    }

    public void SetVisible(bool value)
    {
        gameObject.SetActive(value);
    }

    public virtual void Standby()
    {

    }

    public virtual void SayHello()
    {

    }

}


/// <summary>
/// 导航女郎 
/// </summary>
public class NaviGirl : NaviGirlbase
{
    /// <summary>
    /// Girl挂件
    /// </summary>
    Uni2DSprite[] parts;

    Animator animator;

    /// <summary>
    /// ISHello Param
    /// </summary>
    static string ISHello = "Hello";

    static string IsStandby = "Standby";

    public override Color color
    {
        get
        {
            // Only the first part is read, because Fade gives every part the same colour.
            return parts[0].VertexColor;
        }
    }


    public override void Fade(Color color)
    {
        for (int i = 0; i < parts.Length; i++)
        {
            parts[i].VertexColor = color;//颜色
        }
    }
    public override void Load()
    {
        base.Load();
        if (parts == null)
        {
            Transform psb = transform.GetChild(0);//预制模型
            //默认
            parts = psb.GetComponentsInChildren<Uni2DSprite>(true);
            //Animator
            animator = psb.GetComponent<Animator>();
            // The animator starts disabled, so a locked girl stays still.
            animator.enabled = false;
        }
    }

    protected override void UpdateFocus(bool value)
    {
        base.UpdateFocus(value);
        // Once the animator is on, locking the girl again does not turn it off.
        if (value && !animator.enabled)
        {
            animator.enabled = true;
        }
    }

    public override void SayHello()
    {

    }

    public override void Standby()
    {
        // Sets the Standby trigger on the animator found by Load.
        animator.SetTrigger(IsStandby);
    }
}
