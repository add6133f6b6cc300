using System;
using Assets.Scripts.Effectors;

/// <summary>
/// Its special ability speeds up, through the SpeedEffector.
/// </summary>
public class FoxyHusky : Husky
{
	public override Type GetEffectorType()
	{
		return typeof(SpeedEffector);
	}
}
