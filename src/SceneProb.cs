using UnityEngine;
/// <summary>
/// 动作触发概率
/// </summary>
public class SceneProb : MonoBehaviour
{
    /// <summary>
    /// 动作触发概率
    /// </summary>
    public int ActionProb = 50;
}
