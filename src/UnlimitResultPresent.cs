/*
 * Endless result. Play gets the endless settle panel, gives it the reward, shows its buttons and
 * pops it in. Finish pops it out, so Finish needs Play to have run first.
 */
using UnityEngine;

public class UnlimitResultPresent : ResultPresentBase 
{
    UnlimitSettle settle;
    public override void Play(RewardInfo info)
    {
        settle = UIManager.GetUI<UnlimitSettle>();
        settle.Own(ref info);
        settle.btns.SetActive(true);
        settle.OnPopIn();
    }

    public override void Finish()
    {
        settle.OnPopOut();
    }
}
