/*
 * Base for timed power-ups: DoEffect starts a countdown, Update drains it by scaled frame time and
 * fills an optional indicator, and DisableEffect runs once the time is spent. Subclasses override
 * DoEffect and DisableEffect to apply and undo their effect while calling the base versions, and
 * an overriding Start must call base.Start so the indicator is set up.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Effectors
{
    public abstract class HuskyEffector : MonoBehaviour
    {
        protected float _currentTime;
        protected bool _isActive;
        protected float _fullDuration;
        protected bool _useIndicator;

        [SerializeField]
        protected GameObject Indicator;

        [SerializeField]
        protected Image IndicatorValue;

        protected Image IndicatorIcon;

        protected virtual void Start()
        {
            _useIndicator = Indicator != null;

            if (_useIndicator)
            {
                Indicator.SetActive(false);
                IndicatorIcon =
                    Indicator.transform.Find("Icon")
                        .GetComponent<Image>();
            }
        }

        public virtual void DoEffect(float duration)
        {
            _fullDuration = duration;
            // Each call restarts the countdown at the full duration, so a second pickup refreshes
            // the time rather than adding to it.
            _currentTime = _fullDuration;
            _isActive = true;
            
            if (_useIndicator)
            {
                Indicator.SetActive(true);
                IndicatorValue.fillAmount = _currentTime / _fullDuration;
            }
        }

        protected virtual void DisableEffect()
        {
            _currentTime = 0;
            _isActive = false;
            if (_useIndicator)
            {
                Indicator.SetActive(false);
            }
        }

        protected virtual void Update()
        {
            if (!_isActive)
                return;

            if (_currentTime > 0)
            {
                _currentTime -= Time.deltaTime;

                if (_useIndicator)
                {
                    // Fill is the remaining fraction, e.g. 3 s left of 5 gives 0.6.
                    IndicatorValue.fillAmount = _currentTime / _fullDuration;
                }
            }
            else
            {
                // Disabling happens on the first frame after the remaining time has reached zero
                // or below.
                DisableEffect();
            }
        }
    }
}
