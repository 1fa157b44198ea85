/// <summary>
/// Three operate types: HorizonJoystick 0, Button 1 and Gravity 2.
/// </summary>
public enum OperateType
{
    HorizonJoystick = 0,
    Button = 1,
    Gravity = 2
}
