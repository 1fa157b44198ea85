using UnityEngine;

/// <summary>
/// 进阶动画 of the car enhance screen; the screen only keeps a field of it.
/// </summary>
public class CarJinJieAnimation : MonoBehaviour
{
}
