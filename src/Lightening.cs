/*
 * Flashes lightning at random intervals by firing the Animator trigger doLight and playing a
 * sound, and expects an Animator and a SoundInvoker on the same object.
 */
using UnityEngine;

[RequireComponent(typeof(Light))]
public class Lightening : MonoBehaviour {

    public float MinTime = 5.0f;
    public float MaxTime = 10.0f;
    private int _maxCount = 2;

    private float _currentTime;
    private float _nextTimeToLight;

    private Animator _animator;
    private int _count;
	private SoundInvoker soundInvoker;
    private Light _light;

    private void Start () {
		soundInvoker = GetComponent<SoundInvoker>();
        _animator = GetComponent<Animator>();
        _currentTime = 0;
        _nextTimeToLight = _currentTime + Random.Range(MinTime, MaxTime);
    }

    private void Update () {
        _currentTime += Time.deltaTime;
        if (_currentTime > _nextTimeToLight) {
            Light();
            // The next flash is timed from now, so with the defaults of 5 and 10 each gap falls
            // between 5 and 10 seconds.
            _nextTimeToLight = _currentTime + Random.Range(MinTime, MaxTime);
        }
    }

    private void Light() {
        _animator.SetTrigger("doLight");
        soundInvoker.PlaySound();
    }

}
