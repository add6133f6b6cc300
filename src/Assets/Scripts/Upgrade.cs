/*
 * Models a shop upgrade with levels 0 to 4 that is saved in PlayerPrefs. The constructor loads six
 * icons and the saved level. Buy charges GetPrice and advances the level, and UpgradeChanged lets
 * views refresh. Subclasses such as HeadLamp and AbilityReload set Locked, override CheckForLock
 * and supply GetValues.
 */
using System;
using Assets.Scripts.Controllers;
using UnityEngine;

namespace Assets.Scripts
{
	[Serializable]
	public class Upgrade
	{
		[SerializeField]
		private string name;

		[SerializeField]
		public int CurrentLevel;

		/// <summary>
		/// Index 0 is the locked icon, and indices 1 to 5 match levels 0 to 4.
		/// </summary>
		private Sprite[] sprites = new Sprite[6];

		private int[] prices = new int[5];

		public bool Locked
		{
			get;
			set;
		}

		public string Name
		{
			get
			{
				return this.name.ToUpper();
			}
			set
			{
				this.name = value;
			}
		}

		protected Sprite[] Sprites
		{
			get
			{
				return this.sprites;
			}
			set
			{
				this.sprites = value;
			}
		}

		protected int[] Prices
		{
			get
			{
				return this.prices;
			}
			set
			{
				this.prices = value;
			}
		}

		public event Action UpgradeChanged;

		public Upgrade(string name, int[] prices)
		{
			this.Name = name;
			this.prices = prices;
			for (int i = 0; i < this.sprites.Length; i++)
			{
				this.sprites[i] = Resources.Load<Sprite>("ShopImages/Upgrades/icon_" + name + i);
			}
			// The PlayerPrefs key is the upper-cased Name, while the icon paths above use the raw
			// name.
			this.CurrentLevel = PlayerPrefs.GetInt(this.Name, 0);
		}

		public void Buy()
		{
			if (PlayerDataController.Instance.Bones >= this.GetPrice() && this.CurrentLevel < 5)
			{
				PlayerDataController.Instance.AddBones(-this.GetPrice());
				// Caps the level at 4, the highest level that GetSprite's +1 offset can map into
				// the six-sprite array.
				this.CurrentLevel = Mathf.Min(this.CurrentLevel + 1, 4);
				PlayerPrefs.SetInt(this.Name, this.CurrentLevel);
				if (this.UpgradeChanged != null)
				{
					this.UpgradeChanged();
				}
			}
		}

		public Sprite GetSprite()
		{
			if (this.Locked)
			{
				return this.sprites[0];
			}
			return this.sprites[this.CurrentLevel + 1];
		}

		public int GetPrice()
		{
			// Level 4 is the maximum and costs 0, so prices needs entries only for levels 0 to 3;
			// UpgradeItem shows 0 as MAX LVL.
			if (this.CurrentLevel >= 4)
			{
				return 0;
			}
			return this.prices[this.CurrentLevel];
		}

		public void Init(Upgrade upg)
		{
			this.CurrentLevel = upg.CurrentLevel;
		}

		public virtual void CheckForLock()
		{
		}

		public virtual float[] GetValues()
		{
			return null;
		}
	}
}
