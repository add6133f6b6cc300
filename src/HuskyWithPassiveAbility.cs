using UnityEngine;

/// <summary>
/// Husky kind whose ability is passive.
/// </summary>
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

	/// <summary>
	/// This hides Husky.IsSpecialUsable rather than overriding it, so a call through a Husky
	/// reference still returns true.
	/// </summary>
	public virtual bool IsSpecialUsable()
	{
		return false;
	}
}
