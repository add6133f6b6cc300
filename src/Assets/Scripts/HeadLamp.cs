/*
 * Upgrade that is never locked and reports its per-level durations through GetValues for the shop
 * row labels.
 */
using Assets.Scripts.Controllers;
using UnityEngine;

namespace Assets.Scripts
{
	public class HeadLamp : Upgrade
	{
		public float[] Durations
		{
			get;
			set;
		}

		public HeadLamp(string name, int[] prices, float[] durations) : base(name, prices)
		{
			base.Locked = false;
			this.Durations = durations;
		}

		public override float[] GetValues()
		{
			return this.Durations;
		}
	}
}
