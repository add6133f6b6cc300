/*
 * A husky effect that, while running, sets IsSwitched, plays a sound and shows a green overlay.
 * DisableEffect clears the flag and hides the overlay. Setting blockSwiching makes DoEffect ignore
 * calls entirely.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CinematicEffects;

namespace Assets.Scripts.Effectors
{
    public class ControlEffector : HuskyEffector
    {
        public TonemappingColorGrading effect;
        public Image GreenImage;
        SoundInvoker soundInvoker;
        private bool _isSwitched = false;
        public bool IsSwitched
        {
            get
            {
                return this._isSwitched;
            }
        }

        private Text _timeText;

        /// <summary>
        /// DoEffect needs a SoundInvoker on the same object; without one, soundInvoker stays null.
        /// </summary>
        void Awake()
        {
            this.soundInvoker = base.GetComponent<SoundInvoker>();
        }

        public override void DoEffect(float duration)
        {
            // When blocked, the base effect and its duration are not started either.
            if (blockSwiching)
                return;
            base.DoEffect(duration);
            this._isSwitched = true;
            this.soundInvoker.PlaySound();
            GreenImage.enabled = true;
        }

        protected override void DisableEffect()
        {
            base.DisableEffect();
            this._isSwitched = false;
            GreenImage.enabled = false;
            
        }
        public bool blockSwiching;

    }
}
