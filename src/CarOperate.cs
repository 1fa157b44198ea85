/*
 * Maps hold and release of the left and right buttons to PlayerManager horizontal movement: a
 * press enters movement in that direction, and a release leaves it.
 */
using UnityEngine;

public class CarOperate : MonoBehaviour
{
	public GameObject leftBtn;
	public GameObject rightBtn;

	void Awake()
	{
		UIEventListener.Get(leftBtn).onPress += new UIEventListener.BoolDelegate(OnLeftBtnPressed);
		UIEventListener.Get(rightBtn).onPress += new UIEventListener.BoolDelegate(OnRightBtnPressed);
	}
	
	private void OnRightBtnPressed(GameObject go,bool value)
	{
		if (value)
		{
			PlayerManager.EnterHorMove(MoveType.Right);
		}else
		{
			PlayerManager.LevelHorMove(MoveType.Right);
		}
	}
	
	private void OnLeftBtnPressed(GameObject go, bool value)
	{
		if (value)
		{
			PlayerManager.EnterHorMove(MoveType.Left);
		}
		else
		{
			PlayerManager.LevelHorMove(MoveType.Left);
		}
	}
}
