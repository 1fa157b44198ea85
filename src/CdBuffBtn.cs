/*
 * Buff button with a cooldown: a click starts the ButtonCD, tells BuffManager to apply the buff
 * and disables the collider, which the cooldown's finished callback re-enables.
 */
using UnityEngine;

public class CdBuffBtn : BuffBtnBase
{
    private ButtonCD cd;
    /// <summary>
    /// Seconds passed to the cooldown on each use; set this before the button is clicked.
    /// </summary>
    public float duration { get; set; }
    public bool isValid = true;

    public CdBuffBtn(UIButton btn, UISprite icon, UISprite mask)
        : base(btn, icon)
    {
        cd = new ButtonCD(mask);
        cd.finished += () => { Enable(true); };
    }

    void Enable(bool value)
    {
        btn.collider.enabled = value;
        isValid = value;
    }

    protected override void UseBuff()
    {
        cd.Play(duration);

        BuffManager.Instnace.UseBuff(buffID);

        Enable(false);
    }

    public override void OnDisable()
    {
        base.OnDisable();
        cd.Stop();
    }

    public override void Pause(bool value)
    {
        cd.Pause(value);
    }
}
