/*
 * Overrides the motor's rotation so the ghost snaps straight to the last rotation it was given, as
 * Euler angles.
 */
using UnityEngine;

namespace Assets
{
	public class GhostMotor : PlayerMotor {
		private Vector3 _targetRotation = Vector3.zero;

		protected override void PerformRotation()
		{
			transform.rotation = Quaternion.Euler(_targetRotation);
		}

		public override void ApplyRotation(Vector3 rot)
		{
			_targetRotation = rot;
		}
	}	
}
