/// <summary>
/// Prop with no id set whose GetProp override does nothing, which skips the base log.
/// </summary>
public class CollectionProp : PropBase {

	public CollectionProp()
	{
	}
	public override void GetProp()
	{
		
	}
}
