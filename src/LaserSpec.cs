/*
 * An ammunition spec that adds nothing beyond the base AmmunitionSpec fields.
 */
using UnityEngine;

public class LaserSpec : AmmunitionSpec{
	
	public LaserSpec(int ammunitionId):base(ammunitionId)
	{
	}

}
