/*
 * Timed speed change: DoEffect stores a multiplier read through Speed, picks the slow or fast
 * indicator icon, and shows water particles when slowed outside winter. While active, Update
 * pushes the scene's "GhostsCone" away when fast and closer otherwise, and stops the particles
 * when no water trigger is nearby.
 */
using UnityEngine;

namespace Assets.Scripts.Effectors
{
    public class SpeedEffector : HuskyEffector
    {
        public Sprite slowSprite;
        public Sprite fastSprite;

        private float _speed = 1;
        public float Speed { get { return _speed; } }

        private ParticleSystem _parts;
        public bool blockSlowing;
        private GhostsCone gc;
        private SoundInvoker soundInvoker;

        private void Awake()
        {
            soundInvoker = GetComponent<SoundInvoker>();
        }
        protected override void Start()
        {
            _parts = GetComponentInChildren<ParticleSystem>();
            _parts.Stop();
            gc = GameObject.Find("GhostsCone").GetComponent<GhostsCone>();
            base.Start();
        }

        /// <summary>
        /// An overload, not an override, so the speed is set only here; it relies on IndicatorIcon,
        /// which Start finds only when an Indicator is assigned.
        /// </summary>
        public void DoEffect(float duration, float speed)
        {
            // With blockSlowing set, slowing pickups are ignored entirely, timer included.
            if (speed < 1 && blockSlowing)
                return;

            base.DoEffect(duration);
            _speed = speed;
            IndicatorIcon.sprite = _speed < 1 ? slowSprite : fastSprite;
            if (_speed < 1 && !PathGenerator.IsWinter)
                _parts.Play();
            else
                _parts.Stop();
            if (speed > 1)
                soundInvoker.PlaySound();
        }

        protected override void DisableEffect()
        {
            base.DisableEffect();
            _speed = 1;
            _parts.Stop();
        }

        protected override void Update()
        {
            if (!_isActive)
            {
                StopWatterEffect();
                return;
            }

            if (_speed < 1)
            {
                Collider[] colliders = Physics.OverlapSphere(transform.position, 2, 1 << LayerMask.NameToLayer("WaterTrigger"));

                if (colliders.Length == 0)
                    StopWatterEffect();
            }

            // The step is 0.2 per second of frame time: negative when fast, positive when slow or
            // at normal speed.
            gc.GetCloserContinuously(_speed > 1 ? -Time.deltaTime * 0.2f : Time.deltaTime * 0.2f);

            base.Update();
        }
        public void StopWatterEffect()
        {
            _parts.Stop();
        }
    }
}
