/*
 * Represents a consumable shop item counted per name: the constructor loads its icon and saved
 * count, Buy spends bones and raises AdditionBought, and Use consumes one.
 */
using System;
using Assets.Scripts.Controllers;
using UnityEngine;

namespace Assets.Scripts
{
	[Serializable]
	public class Addition
	{
		[SerializeField]
		protected string name;

		protected int price;

		[SerializeField]
		protected int count;

		protected Sprite sprite;

		public Sprite Sprite
		{
			get
			{
				return this.sprite;
			}
		}

		public int Count
		{
			get
			{
				return this.count;
			}
		}

		public int Price
		{
			get
			{
				return this.price;
			}
		}

		public string Name
		{
			get
			{
				return this.name.ToUpper();
			}
		}

		public event Action AdditionBought;

		public Addition(string name, int price)
		{
			this.name = name;
			this.price = price;
			this.sprite = Resources.Load<Sprite>("ShopImages/Additions/icon_" + name);
			// The saved count is keyed by the raw name, not the upper-cased Name, and defaults to
			// 0.
			this.count = PlayerPrefs.GetInt(name, 0);
		}

		public void Buy()
		{
			// Requires strictly more bones than the price, so with 100 bones an item priced 100 is
			// not bought.
			if (PlayerDataController.Instance.Bones > this.price)
			{
				PlayerDataController.Instance.AddBones(-this.price);
				this.count++;
				if (this.AdditionBought != null)
				{
					this.AdditionBought();
				}
			}
		}

		public void Use()
		{
			this.count--;
		}

		public void Init(Addition add)
		{
			this.count = add.Count;
		}
	}
}
