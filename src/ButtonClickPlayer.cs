/*
 * Plays the attached AudioSource on every Button click while sounds are enabled.
 */
using Assets.Scripts.Controllers;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ButtonClickPlayer : GameSingleton<ButtonClickPlayer>
{
	private AudioSource audioSource;
	
	void Start()
	{
		audioSource = GetComponent<AudioSource>();
		// Listeners are attached once, half a second after Start, so buttons created after that
		// moment get no click sound.
		Invoke("LateStart", .5f);
	}

	void LateStart()
	{
		var objectsInScene = Resources.FindObjectsOfTypeAll<Button>().ToList();
		objectsInScene.ForEach(btn => btn.onClick.AddListener(PlayKlik));
	}

	private void PlayKlik()
	{
		if (GeneralDataController.Instance.Sounds)
		{
			audioSource.Play();
		}
	}
}
