/*
 * A pickup that, on player contact, runs the pickup animation and starts the FlareEffector found
 * through EffectorParent for Duration seconds.
 */
using Assets.Scripts.Controllers;
using Assets.Scripts.Effectors;
using UnityEngine;

namespace Assets.Scripts.SceneActiveObjects
{
	public class Flare : PickupableActionableMonoBehaviour, IEffectable
	{
		[SerializeField]
		private float Duration = 5.0f;

		protected override void OnEnable()
		{
			// Only forwards to the base, which records the pose.
			base.OnEnable();
		}

		public void DoEffect()
		{
			HuskyEffector effector = EffectorParent.GetEffector(typeof(FlareEffector));
			effector.DoEffect(Duration);
		}

		public override void DoAction()
		{
			DoAnimation();
			DoEffect();
		}
	}
}
