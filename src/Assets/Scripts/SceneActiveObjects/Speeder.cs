/*
 * A pickup that, on player contact, runs the pickup animation and passes Duration and a 1.15
 * factor to the SpeedEffector from EffectorParent.
 */
using Assets.Scripts.Controllers;
using Assets.Scripts.Effectors;
using UnityEngine;

namespace Assets.Scripts.SceneActiveObjects
{
	public class Speeder : PickupableActionableMonoBehaviour, IEffectable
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
			SpeedEffector effector = EffectorParent.GetEffector(typeof(SpeedEffector)) as SpeedEffector;
			effector.DoEffect(Duration, 1.15f);
		}
	}
}
