/// <summary>
/// 车辆拥有状态 (OwnCar.status)
/// </summary>
public enum CarPosition
{
    NotBuy = 0,
    Own = 1,
}
