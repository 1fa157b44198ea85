/// <summary>
/// Runs its event action on start; its end override does nothing.
/// </summary>
public class DataBuff : BuffBase
{
    public DataBuff(int pBuffId, float pBuffTime)
	{
		Init(pBuffId, pBuffTime);
	}
	
	public override void OnBuffStart ()
	{
		Excute();
	}
	
	public override void OnBuffEnd ()
	{
	}
}
