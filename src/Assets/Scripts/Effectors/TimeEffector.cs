/*
 * Timed slow motion that sets the global time scale to 0.7 and restores 1 afterwards; since the
 * base countdown uses scaled time, a 7 s duration lasts about 10 real seconds.
 */
using UnityEngine;

namespace Assets.Scripts.Effectors
{
    public class TimeEffector : HuskyEffector
    {
        private SoundInvoker soundInvoker;

        private void Awake()
        {
            soundInvoker = GetComponent<SoundInvoker>();
        }

        public override void DoEffect(float duration)
        {
            base.DoEffect(duration);

            soundInvoker.PlaySound();

            Time.timeScale = 0.7f;
        }

        protected override void DisableEffect()
        {
            base.DisableEffect();
            Time.timeScale = 1;
        }
    }
}
