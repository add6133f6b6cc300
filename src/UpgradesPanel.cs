/*
 * On each enable, adds rows from UpgradePrefab until there is one per upgrade, then binds row j to
 * the upgrade under the j-th key.
 */
using Assets.Scripts.Controllers;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UpgradesPanel : MonoBehaviour
{
	public GameObject UpgradePrefab;

	public RectTransform ContentRef;

	private void Awake()
	{
	}

	private void OnEnable()
	{
		List<string> keys = PlayerDataController.Instance.Upgrades.Keys.ToList();
		// Only adds rows: with 2 existing children and 5 upgrades it creates 3.
		for (int i = this.ContentRef.childCount; i < PlayerDataController.Instance.Upgrades.Count; i++)
		{
			GameObject row = Instantiate(this.UpgradePrefab);
			row.transform.SetParent(this.ContentRef, worldPositionStays: false);
		}
		for (int j = 0; j < keys.Count; j++)
		{
			this.ContentRef.GetChild(j).GetComponent<Assets.UpgradeItem>().SetUpgrade(PlayerDataController.Instance.Upgrades[keys[j]]);
		}
	}
}
