/*
 * Makes an object pulse by tweening its scale back and forth between minMult and maxMult times its
 * starting scale. Each tween and each switch lasts intensity seconds, and each value can be
 * randomised within its spread at Start.
 */
using UnityEngine;

public class Breathing : MonoBehaviour 
{
	public bool randomMinMult;
	public float minMult;
	public float minMultRandomSpread;
	public bool randomMaxMult;
	public float maxMult;
	public float maxMultRandomSpread;
	public bool randomIntensity;
	public float intensity;
	public float intensityRandomSpread = 0.5f;

	private Vector3 baseSize;
	private bool lastUp;

	// Use this for initialization
	private void Start() 
	{
		if (randomMinMult)
		{
			minMult = Random.Range(minMult - minMultRandomSpread, minMult + minMultRandomSpread);
		}
		if (randomMaxMult)
		{
			maxMult = Random.Range(maxMult - maxMultRandomSpread, maxMult + maxMultRandomSpread);
		}
		if (randomIntensity)
		{
			intensity = Random.Range(intensity - intensityRandomSpread, intensity + intensityRandomSpread);
		}
		baseSize = transform.localScale;
		InvokeRepeating("ChangeScaleTarget", 0, intensity);
	}

	private void ChangeScaleTarget()
	{
		// The first call has lastUp false, so the scale goes to minMult first. For example, base
		// scale 1 with 0.9 and 1.1 gives 0.9, 1.1, 0.9 and so on.
		Vector3 newTarget = baseSize * (lastUp ? maxMult : minMult);
		lastUp = !lastUp;
		LeanTween.scale(gameObject, newTarget, intensity);
	}
}
