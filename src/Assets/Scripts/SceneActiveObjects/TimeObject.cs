/*
 * A pickup that, on player contact, runs the pickup animation and starts the TimeEffector from
 * EffectorParent for Duration seconds.
 */
using Assets.Scripts.Controllers;
using Assets.Scripts.Effectors;
using UnityEngine;

namespace Assets.Scripts.SceneActiveObjects
{
	public class TimeObject : PickupableActionableMonoBehaviour, IEffectable
	{
		[SerializeField]
		private float Duration = 5.0f;

		public override void DoAction()
		{
			DoAnimation();
			DoEffect();			
		}

		public void DoEffect()
		{
			HuskyEffector effector = EffectorParent.GetEffector(typeof(TimeEffector));
			effector.DoEffect(Duration);
		}
	}
}
