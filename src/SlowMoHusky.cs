using System;
using Assets.Scripts.Effectors;

/// <summary>
/// Its special ability slows time, through the TimeEffector.
/// </summary>
public class SlowMoHusky : Husky
{
	public override Type GetEffectorType()
	{
		return typeof(TimeEffector);
	}
}
