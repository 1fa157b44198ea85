/*
 * Base settle panel. Own passes the reward to reward only when one is assigned. OnLoad and
 * SetBtnsVisible do nothing here.
 */
using UnityEngine;
///// <summary>
///// 结算界面的显示
///// </summary>
public class UISettlement : PopupBase 
{
    public RewardPresent reward;
	protected float x;
	public GameObject btns;

	public virtual void Own(ref RewardInfo info)
	{		
        if (reward != null)        
            reward.Show(info);        
	}    
	
	public override void OnLoad ()
	{
		
	}

	public void SetBtnsVisible(bool value)
	{
	}
}
