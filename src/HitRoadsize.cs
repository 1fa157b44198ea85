/// <summary>
/// Roadside-hit check for racing NPCs; NeedHitRoadsize always returns false.
/// </summary>
public class HitRoadsize : RaceAIBase
{
	public bool NeedHitRoadsize()
	{
		// 目前不需要
		return false;
	}
}
