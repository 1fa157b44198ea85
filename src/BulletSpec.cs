/*
 * An ammunition spec that also reads a Speed column from the same AmmunitionData row.
 */
using UnityEngine;

public class BulletSpec : AmmunitionSpec{
	private float speed;
	
	public BulletSpec(int ammunitionId):base(ammunitionId)
	{
		speed = CsvTable<AmmunitionData>.GetRow(ammunitionId).Speed;
	}
	
	public float GetSpeed()
	{
		return speed;
	}
}
