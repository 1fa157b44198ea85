/*
 * Shows a friction effect at a wheel and forwards road-side collisions to the player's horizontal
 * limit. Start loads the effect once on the left wheel. PlayFx moves it to the wheel matching the
 * player's side and HideFx turns it off, so both depend on Start having run.
 */
using UnityEngine;

public class PlayerSideWipe : MonoBehaviour 
{
	FxLoder m_SideWipeFx;

	Transform m_CarWheelL;
	Transform m_CarWheelR;

	public FxLoder SideWipeFx
	{
		get{return m_SideWipeFx;}
	}

	static public void CollideRoadSide(bool pCollide)
	{
		if (pCollide) 
		{
			PlayerManager.GetPlayer().InHorLimit();
		} 
		else 
		{

			PlayerManager.GetPlayer().OutHorLimit();
		}
	}

	void Start()
	{
		SetSideWipeFx ();
	}

	void SetSideWipeFx()
	{
		m_CarWheelL = PlayerManager.GetPlayer().MeshModel.transform.FindChild("MochaL");
		m_CarWheelR = PlayerManager.GetPlayer().MeshModel.transform.FindChild("MochaR");
		if (m_SideWipeFx == null)
		{
			m_SideWipeFx = new FxLoder();
			m_SideWipeFx.LoadFx(3004, m_CarWheelL ,false);
		}
	}

	public void PlayFx()
	{
		// A positive CarInHorLen picks the right wheel; zero or a negative value picks the left.
		if (PlayerManager.GetPlayer().CarInHorLen > 0) 
		{
			m_SideWipeFx.SetParent(m_CarWheelR);
			m_SideWipeFx.SetFxObjActive(true);
		} else 
		{
			m_SideWipeFx.SetParent(m_CarWheelL);
			m_SideWipeFx.SetFxObjActive(true);
		}
	}

	public void HideFx()
	{
		m_SideWipeFx.SetFxObjActive(false);
	}
}
