/// <summary>
/// 碰撞
/// </summary>
public interface ICollide
{
    /// <summary>
    /// 碰撞
    /// </summary>
    /// <param name="args">参数列表</param>
    void Collide(params object[] args);
}
