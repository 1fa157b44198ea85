/// <summary>
/// Reward settle panel that keeps the base Own behavior and enters the tutorial when shown.
/// </summary>
class UIGetReward : UISettlement 
{
	public UILabel lbReason;
	public FailEntryControl entryControl;

	public override void Own (ref RewardInfo info)
	{
		base.Own (ref info);
	}
	public override void OnShow ()
	{
		base.OnShow ();
		Tutorial.instance.Enter (this);
	}
}
