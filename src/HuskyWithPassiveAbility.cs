/*
 * Husky variant whose special ability is never usable and which reports no effector type.
 */
using UnityEngine;

public abstract class HuskyWithPassiveAbility : Husky
{
	public virtual void InitPassiveAbility(GameObject huskyObject)
	{
		this.HuskyObject = huskyObject;
	}

	public override System.Type GetEffectorType()
	{
		return null;
	}

	public override bool IsSpecialUsable()
	{
		return false;
	}
}
