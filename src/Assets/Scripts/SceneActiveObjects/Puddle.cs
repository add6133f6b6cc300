/*
 * A water trigger. When the player enters, it applies a 0.8 speed factor for Duration seconds and
 * switches the run audio to its special highlight. Outside winter it also makes puppies splash. A
 * static count shared by all puddles keeps the special highlight on until the player has left
 * every puddle.
 */
using Assets.Scripts.Controllers;
using Assets.Scripts.Effectors;
using UnityEngine;

namespace Assets.Scripts.SceneActiveObjects
{
	public class Puddle : ActionableMonoBehaviour, IEffectable
	{
		[SerializeField]
		private float Duration = 3.0f;

		private bool triggered;
		private bool stay;
		private static int countColliding = 0;

		private void OnTriggerEnter(Collider c)
		{
			if (c.CompareTag("Player"))
			{
				DoAction();
				triggered = true;
				stay = true;
				++countColliding;
				PlayerScore.ThisPlayerScore.RunAudioManager.HighlightSpecial();
			}
			if (c.CompareTag("Puppy"))
			{
				if (!PathGenerator.IsWinter)
				{
					c.GetComponent<Puppy>().SteppedToWater();
				}
			}
		}

		private void OnTriggerStay(Collider c)
		{
			if (c.CompareTag("Player"))
			{
				stay = true;
			}
		}

		/// <summary>
		/// OnTriggerStay sets stay during each physics step the player remains, and the next
		/// FixedUpdate clears it. Finding stay already clear therefore means the player has left.
		/// </summary>
		private void FixedUpdate()
		{
			if (!triggered)
			{
				return;
			}
			if (!stay)
			{
				--countColliding;				
				triggered = false;
				if (countColliding <= 0)
				{
					countColliding = 0;					
					PlayerScore.ThisPlayerScore.RunAudioManager.HighlightNormal();
				}
			}
			if (stay)
			{
				stay = false;
			}
		}

		public override void DoAction()
		{			
			DoEffect();
		}

		public void DoEffect()
		{			
			SpeedEffector effector = EffectorParent.GetEffector(typeof(SpeedEffector)) as SpeedEffector;
			effector.DoEffect(Duration, 0.8f);
		}
	}
}
