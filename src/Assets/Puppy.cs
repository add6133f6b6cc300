/*
 * A wandering pickup that steers toward random target points at the height it started at and near
 * the z it was enabled at. It picks a new target every 3 s, and also when something lies within 1
 * unit ahead once the cooldown has run out. GeneratePoint redraws targets whose straight path hits
 * BlockLayerMask, and it destroys the puppy after ten blocked draws in a row. Puddle calls
 * SteppedToWater to start the splash particles, and FixedUpdate stops them once no water trigger
 * lies within 1 unit. Touching the player adds _count to the score.
 */
using Assets.Scripts.SceneActiveObjects;
using UnityEngine;

namespace Assets
{
	public class Puppy : PickupableActionableMonoBehaviour
	{
		[SerializeField]
		private int _count = 5;

		private Vector3 _currentTarget;
		private float _stableY;
		/// <summary>
		/// Counts down on each blocked target and goes back to 10 on a clear one.
		/// </summary>
		private int successCounter = 10;

		public LayerMask BlockLayerMask;
		public LayerMask WaterTriggerLayerMask;
		public float speed = 0.04f;
		public float cooldown = 0.5f;

		private float remains;
		private ParticleSystem parts;
		private bool isInWater;
		private float generatedZ;

		public void Start()
		{
			parts = GetComponentInChildren<ParticleSystem>();
			parts.Stop();
			_stableY = _t.position.y;
			GeneratePoint();
			remains = cooldown;
			InvokeRepeating("GeneratePoint", 1.0f, 3.0f);
		}

		public void SteppedToWater()
		{
			if (!isInWater)
			{
				parts.Play();
				isInWater = true;
			}
		}

		private void OnEnable()
		{
			base.OnEnable();
			// Recorded here, which runs before Start, so the first GeneratePoint already has it.
			generatedZ = transform.position.z;
		}

		public override void DoAction()
		{
			DoAnimation();
			PlayerScore playerScore = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerScore>();
			soundInvoker.PlaySound();
			playerScore.CollectedPuppy(_count);
		}

		private void FixedUpdate()
		{
			if (isInWater || parts.IsAlive())
			{
				Collider[] colls = Physics.OverlapSphere(transform.position, 1.0f, WaterTriggerLayerMask);
				if (colls == null || colls.Length == 0)
				{
					isInWater = false;
					parts.Stop();
				}
			}

			Vector3 relativePos = _currentTarget - _t.position;

			// the second argument, upwards, defaults to Vector3.up
			Quaternion rotation = Quaternion.LookRotation(relativePos);
			// A factor of 0.05 per physics step turns the puppy gradually instead of snapping.
			_t.rotation = Quaternion.Lerp(_t.rotation, rotation, 0.05f);

			// Speed is a distance per physics step, not per second.
			_t.Translate(Vector3.forward * speed);

			Debug.DrawRay(_t.position, _t.forward, Color.red, 1.0f);

			if (Physics.Raycast(_t.position, _t.forward, 1.0f) && remains <= 0)
			{
				remains = cooldown;
				GeneratePoint();
			}
			remains -= Time.fixedDeltaTime;			
		}

		private void GeneratePoint()
		{
			// The integer range excludes its upper end, so x runs from -10 to 9 and the z offset
			// from -5 to 4.
			int xAxis = Random.Range(-10, 10);
			float zAxis = generatedZ + Random.Range(-5, 5);
			_currentTarget = new Vector3(xAxis, _stableY, zAxis);
			if (successCounter > 0)
			{
				if (Physics.Linecast(_t.position, _currentTarget, BlockLayerMask))
				{
					--successCounter;
					GeneratePoint();
				}
				else
				{
					successCounter = 10;
				}
			}
			else
			{
				Destroy(gameObject);
			}
		}
	}
}
