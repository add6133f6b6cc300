/*
 * A pickup that, on player contact, plays its sound, runs the pickup animation and adds a bone to
 * the score.
 */
using Assets;
using Assets.Scripts.Controllers;
using UnityEngine;

namespace Assets.Scripts.SceneActiveObjects
{
	public class Bone : PickupableActionableMonoBehaviour
	{
		public override void DoAction()
		{
			soundInvoker.PlaySound();
			DoAnimation();
			PlayerScore.ThisPlayerScore.CollectedBone();
		}
	}
}
