/*
 * Base for special buffs; it holds the player car and a sprite name, and subclasses override
 * SpBuffStart and SpBuffEnd.
 */
using UnityEngine;

public class SpBuff
{

	public GameObject m_PlayerCar;
	public string SpriteName;

	public SpBuff()
	{

	}

	
    public virtual void SpBuffStart()
    {
       
    }
    public virtual void SpBuffEnd()
    {
    }

    

    public void ShowIcon()
    { 
        
    }

    public void HitIcon()
    { 
        
    }
    

}
