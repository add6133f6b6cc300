/*
 * Upgrade whose per-level durations serve as its values and which stays locked while
 * PlayerDataController.Instance.OwnsHusky() is false; CheckForLock re-reads ownership, so a later
 * purchase unlocks it.
 */
using Assets.Scripts.Controllers;
using UnityEngine;

namespace Assets.Scripts
{
	public class AbilityReload : Upgrade
	{
		public float[] Durations
		{
			get;
			set;
		}

		public AbilityReload(string name, int[] prices, float[] durations) : base(name, prices)
		{
			base.Locked = !PlayerDataController.Instance.OwnsHusky();
			this.Durations = durations;
		}

		public override float[] GetValues()
		{
			return this.Durations;
		}

		public override void CheckForLock()
		{
			base.Locked = !PlayerDataController.Instance.OwnsHusky();
			base.CheckForLock();
		}
	}
}
