using UnityEngine;

/// <summary>
/// Jump and lift state of the player's car body, read by the camera so it keeps its height while
/// the car is in the air. Nothing in the game lifts the car, so both stay false.
/// </summary>
public class PlayerKinematics : MonoBehaviour
{
    public bool IsJumping;
    public bool IsLifting;
    /// <summary>
    /// 起跳前车身高度
    /// </summary>
    public float BeforeJumpCarPosY;
}
