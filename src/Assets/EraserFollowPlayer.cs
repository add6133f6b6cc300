/*
 * Keeps a weather particle system level with the player in z, while holding its own x and y, and
 * ramps its emission on a cycle. Start uses snow in winter and rain otherwise. On Low graphics it
 * disables itself and hides that system. Otherwise StartStop runs every repeatAfter seconds from a
 * random offset. Each run tweens rateOverTime between 0 and maxParts over transitionTime.
 */
using UnityEngine;
using Assets.Scripts.Controllers;

namespace Assets
{
    public class EraserFollowPlayer : FollowPlayer
    {
        [SerializeField]
        private ParticleSystem snowParticleSystem;

        [SerializeField]
        private ParticleSystem rainParticleSystem;

        private ParticleSystem ps;

        private float timeOffset;

        bool prsi;

        float repeatAfter = 20f;

        float maxParts = 50f;
        float transitionTime = 5f;

        protected override void Awake()
        {
            base.Awake();
            // A random first delay between 0 and 20 seconds staggers the first StartStop call.
            timeOffset = Random.Range(0, repeatAfter);
        }

        void StartStop()
        {
            float from = prsi ? maxParts : 0;
            float to = prsi ? 0 : maxParts;
            // prsi flips only when the tween completes. With a 5 second transition and a 20 second
            // repeat, each ramp ends before the next one starts.
            LeanTween.value(gameObject, ChangeValue, from, to, transitionTime).onComplete += () => { prsi = !prsi; };
        }

        void ChangeValue(float val)
        {
            var emission = ps.emission;
            emission.rateOverTime = val;
        }

        public void Start()
        {
            ps = PathGenerator.IsWinter ? snowParticleSystem : rainParticleSystem;
            if (GeneralDataController.Instance.SettingsEnum == GraphicsSettingsEnum.Low)
            {
                enabled = false;
                ps.gameObject.SetActive(false);
            }
            else InvokeRepeating("StartStop", timeOffset, repeatAfter);

        }

        protected override void Update()
        {
            // Only z tracks the target. The base rotation reset is not run here.
            _transform.position = new Vector3(_transform.position.x, _transform.position.y, ObjectToFollow.position.z + _offset.z);
        }
    }
}
