// Stand-in for the iOS Game Center manager (GameCenterManager), written for this game: the player is not signed in.
using UnityEngine;

public class GameCenterManager
{
	public static readonly GameCenterManager Instance = new GameCenterManager();

	public void Init()
	{
		Debug.Log("GameCenter: not signed in");
	}
}
