/*
 * An ammunition spec that adds nothing beyond the base AmmunitionSpec fields.
 */
using UnityEngine;

public class TransformSkillSpec : AmmunitionSpec{
	
	public TransformSkillSpec(int ammunitionId):base(ammunitionId)
	{
	}

}
