using System;
using Assets.Scripts.Effectors;

/// <summary>
/// Its special ability walks through objects, through the GhostEffector.
/// </summary>
public class GhostHusky : Husky
{
	public override Type GetEffectorType()
	{
		return typeof(GhostEffector);
	}
}
