/// <summary>
/// npc车开火、玩家车开火
/// </summary>
public enum FireCar{
	/// <summary>
	/// Starts at 1; 0 is not a member.
	/// </summary>
	NPC = 1,
	Player = 2
}
