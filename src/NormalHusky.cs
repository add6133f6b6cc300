/// <summary>
/// The husky every player has; it has no special ability.
/// </summary>
public class NormalHusky : Husky
{
	public override bool IsSpecialUsable()
	{
		return false;
	}
}
