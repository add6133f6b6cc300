/*
 * Abstract base for playable huskies that holds their prefab, material, ability sprites and
 * settings, plus one static slot that SetHusky fills and Active reads.
 */
using System;
using Assets.Scripts.Controllers;
using UnityEngine;

public abstract class Husky
{
	private static Husky husky;

	public string Name = "Default Husky";

	public GameObject HuskyObject;

	public float SpecialHuskyDuration = 5f;

	public Color HuskyColor;

	public Material HuskyMaterial;

	public Sprite SpecialAbilityBackground;

	public Sprite SpecialAbilityFill;

	public string Description;

	public virtual Type GetEffectorType()
	{
		return null;
	}

	public virtual bool IsSpecialUsable()
	{
		return true;
	}

	public static void SetHusky(Husky h)
	{
		Husky.husky = h;
	}

	protected void MapData(UnityEngine.Object[] data)
	{
		// Expects the order GameObject, Material, background Sprite, fill Sprite; a wrong type
		// yields null, and fewer than four entries throws.
		HuskyObject = (data[0] as GameObject);
		HuskyMaterial = (data[1] as Material);
		SpecialAbilityBackground = (data[2] as Sprite);
		SpecialAbilityFill = (data[3] as Sprite);
	}

	public static Husky Active
	{
		get { return husky; }
	}
}
