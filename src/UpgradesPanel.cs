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

	/// <summary>
	/// Adds rows only when there are fewer children than upgrades and never removes extra ones, so
	/// rows are reused each time the panel opens.
	/// </summary>
	private void OnEnable()
	{
		List<string> list = PlayerDataController.Instance.Upgrades.Keys.ToList();
		for (int i = this.ContentRef.childCount; i < PlayerDataController.Instance.Upgrades.Count; i++)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate(this.UpgradePrefab);
			gameObject.transform.SetParent(this.ContentRef, worldPositionStays: false);
		}
		// Rows follow the order of the dictionary keys; every child must carry an UpgradeItem.
		for (int j = 0; j < list.Count; j++)
		{
			Assets.UpgradeItem component = this.ContentRef.GetChild(j).GetComponent<Assets.UpgradeItem>();
			component.SetUpgrade(PlayerDataController.Instance.Upgrades[list[j]]);
		}
	}
}
