/// <summary>
/// Stores a prop id and overrides UseProp with a body that does nothing.
/// </summary>
public class BuffProp : PropBase
{
	public BuffProp(int pPropId)
	{
		this.PropId = pPropId;
	}
	public override void UseProp()
	{
		
	}
}
