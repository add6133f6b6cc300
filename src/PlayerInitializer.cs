/*
 * Applies the saved player setup when the player object wakes. If no dog is owned or the HEADLAMP
 * upgrade is missing, it first creates default data; otherwise it reads the headlamp battery life.
 * Either way, it then creates the current husky's type by reflection and sets up its ability as
 * passive or reloading. Finally it puts the husky and scarf textures on the model and removes
 * itself.
 */
using Assets;
using Assets.Scripts;
using Assets.Scripts.Controllers;
using System;
using System.Linq;
using UnityEngine;

public class PlayerInitializer : MonoBehaviour 
{
	public SkinnedMeshRenderer renderer;
	public SpecialAbility _specialAbility;
	public Light spotlight;
	public FlashLight flashLight;

	private Material huskyMat;
	private Material scarfMat;

	private static bool initialized = false;

	private void Awake()
	{
		// Renderer.materials returns per-renderer copies, so texture changes affect only this
		// model; slot 0 is the husky and slot 1 the scarf.
		huskyMat = renderer.materials[0];
		scarfMat = renderer.materials[1];
		// With no owned dog or no "HEADLAMP" upgrade, default data is created. Keys are case
		// sensitive, so the default step adds "HEADLAMP" too.
		if (PlayerDataController.Instance.Huskies.Count == 0 || !PlayerDataController.Instance.Upgrades.ContainsKey("HEADLAMP"))
		{
			SetDefaultSettings();
		}
		else
		{
			LoadSettings();
		}
		UseSettings();
	}

	private void UseSettings()
	{
		Type _huskyType = PlayerDataController.Instance.GetCurrentHusky().HuskyType;
		Debug.Log(PlayerDataController.Instance.GetCurrentHusky().Name + " : " + _huskyType);
		// The saved type needs a parameterless constructor and must derive from Husky, or the as
		// cast yields null.
		Husky.SetHusky(Activator.CreateInstance(_huskyType) as Husky);
		_specialAbility.ChangeSprite(PlayerDataController.Instance.GetCurrentHusky().Name);
		// Passive dogs set up their ability on this object; other dogs get the reload data of the
		// ABILITY RELOAD upgrade.
		if (Husky.Active is HuskyWithPassiveAbility)
		{
			_specialAbility.IsPassive = true;
			((HuskyWithPassiveAbility)Husky.Active).InitPassiveAbility(gameObject);
		}
		else
		{
			_specialAbility.IsPassive = false;
			_specialAbility.SetReload(PlayerDataController.Instance.Upgrades["ABILITY RELOAD"] as AbilityReload);
		}
		huskyMat.mainTexture = PlayerDataController.Instance.GetCurrentHusky().Texture;
		scarfMat.mainTexture = PlayerDataController.Instance.GetCurrentScarf().Texture;

		// Only this component is destroyed; the player object stays.
		Destroy(this);
	}

	private void LoadSettings()
	{
		AbilityReload ar = PlayerDataController.Instance.Upgrades["ABILITY RELOAD"] as AbilityReload;
		HeadLamp headlamp = PlayerDataController.Instance.Upgrades["HEADLAMP"] as HeadLamp;
		// Takes the Durations entry for the headlamp's current level; level 0 of the default
		// upgrade gives 5.
		flashLight.MaxBatteryLife = headlamp.Durations[headlamp.CurrentLevel];
	}

	private void SetDefaultSettings()
	{
		PlayerDataController.Instance.Huskies.Add(new MenuHusky("Husky/Normal", 0, string.Empty));
		PlayerDataController.Instance.Scarves.Add(new Assets.Scarf("Scarf/Default"));
		// Selects the first entry, which on a fresh save is the husky or scarf just added.
		PlayerDataController.Instance.ChangeHusky(PlayerDataController.Instance.Huskies.First());
		PlayerDataController.Instance.ChangeScarf(PlayerDataController.Instance.Scarves.First());
		
		// Default headlamp values: a 30 degree spotlight and a battery life of 5, matching the
		// default upgrade's single duration.
		spotlight.spotAngle = 30.0f;
		flashLight.MaxBatteryLife = 5.0f;

		if (!PlayerDataController.Instance.Upgrades.ContainsKey("HEADLAMP"))
		{
			PlayerDataController.Instance.Upgrades.Add("HEADLAMP", new HeadLamp("HeadLamp", new int[] { 500 }, new float[] { 5.0f }));
			// Added only together with "HEADLAMP", so an existing key cannot throw on Add.
			PlayerDataController.Instance.Upgrades.Add("ABILITY RELOAD", new AbilityReload("Ability Reload", new int[] { 500 }, new float[] { 20.0f }));
		}
	}
}
