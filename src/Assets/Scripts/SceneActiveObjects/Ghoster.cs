/*
 * A pickup that plays SpecialClip when one is assigned and the default sound otherwise. It then
 * runs the pickup animation and starts the GhostEffector for Duration seconds.
 */
using Assets.Scripts.Controllers;
using UnityEngine;
using Assets.Scripts.Effectors;

namespace Assets.Scripts.SceneActiveObjects
{
	public class Ghoster : PickupableActionableMonoBehaviour , IEffectable
	{
		[SerializeField]
		private float Duration = 5.0f;

		public override void DoAction()
		{
			if (SpecialClip)
			{
				soundInvoker.PlaySound(SpecialClip);
			}
			else
			{
				soundInvoker.PlaySound();
			}
			DoAnimation();
			DoEffect();
		}

		public void DoEffect()
		{
			HuskyEffector effector = EffectorParent.GetEffector(typeof(GhostEffector));
			effector.DoEffect(Duration);
		}
	}
}
