/// <summary>
/// Maps an effect id, cast to BuffSpecialType, to a new instance of the matching BuffEffect
/// subclass. Each call builds a separate object. An id that matches none of the twelve listed cases
/// returns null, so callers must handle that.
/// </summary>
public class BuffEffectFactory
{
    public BuffEffectFactory()
    {
    }
	
	public static BuffEffect CreateEffect(int effectId)
	{
		switch((BuffSpecialType)effectId)
		{
		case BuffSpecialType.Magnet:
			return new Magnet();
		case BuffSpecialType.Phantom:
			return new Phantom();
		case BuffSpecialType.CameraMove:
			return new CameraMove();
		case BuffSpecialType.CameraBlur:
			return new CameraBlur();
		case BuffSpecialType.SpeedLine:
			return new SpeedLine();
		case BuffSpecialType.OverTake:
			return new OverTake();
		case BuffSpecialType.Missile:
			return new BuffMissile();
		case BuffSpecialType.SpeedUpTips:
			return new SpeedUpTips();
		case BuffSpecialType.SpeedCutTips:
			return new SpeedCutTips();
		case BuffSpecialType.Shield:
			return new Shield();
		case BuffSpecialType.Invisible:
			return new Invisible();
		case BuffSpecialType.Fly:
			return new Fly();
			
		default:
			return null; 
		}
	}
}
