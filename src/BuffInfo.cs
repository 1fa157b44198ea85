/*
 * Plain holder of speed, acceleration, turn and impact values, plus their Per-prefixed
 * counterparts.
 */
using UnityEngine;

public class BuffInfo 
{	
	public float MoveSpeed;
	public float MaxSpeed;
	public float Accelerate;
	public float TurnSpeed;
	
	public float PerMoveSpeed;
	public float PerMaxSpeed;
	public float PerAccelerate;
	public float PerTurnSpeed;
	
	public float Impact;
	public float PerImpact;
}
