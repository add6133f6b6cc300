/*
 * Drives a draining battery for a light. Each frame, Update lowers the remaining time and mirrors
 * it in a fill image. Below FlickerUnder it dims the light and Sun together and blinks the child
 * images. At empty it plays a clip and starts a breathing loop that pulses the ambient light to
 * black. RenewLight cancels the running tween and coroutine before refilling, and it restores the
 * ambient color and the images.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class FlashLight : MonoBehaviour
{
	public float MaxBatteryLife = 10f;

	public float FlickerUnder = 0.25f;

	public float FlickerIntensity = 0.5f;

	public float breatheIntensity = 1f;

	public Light light;

	public Image fill;

	private List<Image> imagesToBlink;

	private SoundInvoker soundInvoker;

	public AudioClip VypnutiBaterky;

	public DirectionalLigntIntensity Sun;

	private bool firstRenewal = true;

	private float nextFlick;

	private float timer;

	private float _maxIntensity;

	private float remainingDurationSecs;

	private bool _decreasingEnabled;

	private bool vypnutiPlayed;

	private float currentDelay = 0.1f;

	private bool lastUp;

	private LTDescr descr;

	private Coroutine routine;

	private bool seen = true;

	private Color b = new Color(0.3394f, 0.5736361f, 0.6691177f);

	private bool Fading
	{
		get
		{
			return this.Percentage < this.FlickerUnder;
		}
	}

	private float Percentage
	{
		get
		{
			return this.remainingDurationSecs / this.MaxBatteryLife;
		}
	}

	private bool ShouldFlick
	{
		get
		{
			return this.nextFlick - Time.time <= 0f && this.Percentage > 0f;
		}
	}

	private void Start()
	{
		// Captures the scene's ambient color so RenewLight and Breathe can restore it; this
		// replaces the field's initial value.
		this.b = RenderSettings.ambientLight;
		this.imagesToBlink = base.transform.GetComponentsInChildren<Image>().ToList();
		this.soundInvoker = base.GetComponent<SoundInvoker>();
		this._maxIntensity = this.light.intensity;
		if (PathGenerator.IsWinter)
		{
			this._maxIntensity *= 0.5f;
		}
		this.RenewLight();
	}

	public void RenewLight()
	{
		this.currentDelay = 0.1f;
		if (this.descr != null)
		{
			// Cancels the last breathing tween so it cannot overwrite the restored ambient color.
			LeanTween.cancel(this.descr.id);
			this.descr = null;
		}
		if (this.routine != null)
		{
			base.StopCoroutine(this.routine);
			this.routine = null;
		}
		RenderSettings.ambientLight = this.b;
		this.lastUp = false;
		this.imagesToBlink.ForEach(delegate(Image x)
		{
			x.enabled = true;
		});
		this.vypnutiPlayed = false;
		this.StartDecreasing();
		this.remainingDurationSecs = this.MaxBatteryLife;
		this.light.intensity = this._maxIntensity;
		this.Sun.SetSunLight(this.GetAmbientColor(this._maxIntensity), this._maxIntensity);
		// Start's call is the first renewal and stays silent; later renewals call PlaySound with
		// no clip.
		if (this.firstRenewal)
		{
			this.firstRenewal = false;
		}
		else
		{
			this.soundInvoker.PlaySound();
		}
	}

	public void StopDecreasing()
	{
		this._decreasingEnabled = false;
	}

	public void StartDecreasing()
	{
		this._decreasingEnabled = true;
	}

	public void DisableLight()
	{
		// The string must match DisableLightDelayed's name; the light turns off one second later.
		base.Invoke("DisableLightDelayed", 1f);
	}

	private void DisableLightDelayed()
	{
		this.light.enabled = false;
	}

	public void EnableLight()
	{
		this.light.enabled = true;
	}

	private void Update()
	{
		// Pressing Space also refills the battery.
		if (Input.GetKeyDown(KeyCode.Space))
		{
			this.RenewLight();
		}
		// Drains only while decreasing is enabled.
		if (this._decreasingEnabled)
			this.remainingDurationSecs = Mathf.Max(0f, this.remainingDurationSecs - Time.deltaTime);
		float percentage = this.Percentage;
		this.fill.fillAmount = percentage;
		if (this.Fading)
		{
			// Scales so the fade starts at full brightness at FlickerUnder and drops to 0 at empty.
			this.light.intensity = percentage / this.FlickerUnder * this._maxIntensity;
			Color ambientColor = this.GetAmbientColor(this.light.intensity);
			this.Sun.SetSunLight(ambientColor, this.light.intensity);
			if (this.ShouldFlick)
			{
				// Blinks the images every FlickerIntensity seconds, 0.5 by default, until the
				// battery is empty.
				this.nextFlick = Time.time + this.FlickerIntensity;
				this.Flick();
			}
		}
		if (percentage <= 0f)
		{
			this.StopDecreasing();
			// vypnutiPlayed limits the empty-battery clip and the breathing loop to one start per
			// renewal.
			if (!this.vypnutiPlayed)
			{
				this.routine = base.StartCoroutine(this.BreatheRoutine());
				this.imagesToBlink.ForEach(delegate(Image x)
				{
					x.enabled = true;
				});
				this.soundInvoker.PlaySound(this.VypnutiBaterky);
				this.vypnutiPlayed = true;
			}
		}
	}

	private IEnumerator BreatheRoutine()
	{
		for (;;)
		{
			this.Breathe();
			// Breathe has just flipped lastUp, so the extra delay follows each fade to black.
			// Black is held 0.1 s, then 0.2 s, 0.4 s and so on, while fades back up wait only the
			// tween time.
			yield return new WaitForSeconds(this.breatheIntensity + ((!this.lastUp) ? 0f : this.currentDelay));
			if (this.lastUp)
			{
				this.currentDelay *= 2f;
			}
		}
	}

	private void Breathe()
	{
		Color from = (!this.lastUp) ? this.b : Color.black;
		Color to = (!this.lastUp) ? Color.black : this.b;
		this.lastUp = !this.lastUp;
		this.descr = LeanTween.value(base.gameObject, delegate(Color f)
		{
			RenderSettings.ambientLight = f;
		}, from, to, this.breatheIntensity);
	}

	private void Flick()
	{
		this.seen = !this.seen;
		this.imagesToBlink.ForEach(delegate(Image x)
		{
			x.enabled = this.seen;
		});
	}

	private Color GetAmbientColor(float intensity)
	{
		// Maps intensity 0 to gray 0.3 and _maxIntensity to gray 0.6; with a maximum of 2,
		// intensity 1 gives 0.45.
		float num = 0.3f + intensity * (0.3f / this._maxIntensity);
		return new Color(num, num, num);
	}

	public void EndLight()
	{
		this.light.enabled = false;
	}
}
