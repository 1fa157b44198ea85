/// <summary>
/// Prop that stores its id and passes GetProp and UseProp on to the base logging.
/// </summary>
public class CommonProp : PropBase
{
	public CommonProp(int pPropId)
	{
		this.PropId = pPropId;
	}
	public override void GetProp()
	{
		base.GetProp();
	}
	public override void UseProp()
	{
		base.UseProp();
	}
}
