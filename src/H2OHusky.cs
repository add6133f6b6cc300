using Assets.Scripts.Effectors;
using UnityEngine;

/// <summary>
/// Not affected by water and ice: puddles never slow it down.
/// </summary>
public class H2OHusky : HuskyWithPassiveAbility
{
	public override void InitPassiveAbility(GameObject huskyObject)
	{
		base.InitPassiveAbility(huskyObject);
		huskyObject.GetComponentInChildren<SpeedEffector>().blockSlowing = true;
	}
}
