/*
 * Timed flare power-up: the first activation lights a child light, plays the flare animation and
 * turns the flashlight off, and when the timer ends all three are reversed.
 */
using UnityEngine;

namespace Assets.Scripts.Effectors
{
    public class FlareEffector : HuskyEffector
    {
        public FlashLight FlashLight;

        private Light _light;
        private Animator _animator;

        protected override void Start()
        {
            _light = GetComponentInChildren<Light>();
            _animator = GetComponent<Animator>();
            _light.enabled = false;

            base.Start();
        }

        public override void DoEffect(float duration)
        {
            // A repeat pickup while active only restarts the timer, so the animation trigger and
            // light switching are not repeated.
            if (_isActive)
            {
                base.DoEffect(duration);
                return;
            }
            
            base.DoEffect(duration);
            _light.enabled = true;
            _animator.SetTrigger("DoFlare");
            FlashLight.DisableLight();
        }

        protected override void DisableEffect()
        {
            base.DisableEffect();
            _animator.SetTrigger("Back");
            _light.enabled = false;
            FlashLight.EnableLight();
        }
    }
}
