using Assets.Scripts.Effectors;
using UnityEngine;

/// <summary>
/// Not affected by poisoned bones: the switcher never reverses its steering.
/// </summary>
public class ZombieHusky : HuskyWithPassiveAbility
{
	public override void InitPassiveAbility(GameObject huskyObject)
	{
		base.InitPassiveAbility(huskyObject);
		huskyObject.GetComponentInChildren<ControlEffector>().blockSwiching = true;
	}
}
