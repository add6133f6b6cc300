/*
 * Displays one Upgrade as a shop row. Awake caches five level markers from BottomPanelUnlocked.
 * SetUpgrade labels the markers, switches between the locked and unlocked panels and subscribes to
 * UpgradeChanged. RefreshUpgradeVars then repaints the icon, the price and the marker colors.
 * Clicks buy the upgrade only when it is unlocked, and OnDestroy removes the subscription.
 */
using Assets.Scripts;
using Assets.Scripts.Controllers;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Assets
{
	public class UpgradeItem : MonoBehaviour
	{
		public Upgrade Upgrade;

		public Image icon;

		public Text name;

		public Text price;

		public Image BoneForPrice;

		public RectTransform BottomPanelUnlocked;

		public RectTransform BottomPanelLocked;

		public RectTransform MainInfoUnlocked;

		public RectTransform MainInfoLocked;

		public Button button;

		public Color TextColorOld;

		public Color TextColorActive;

		public Color TextColorNext;

		public Sprite NextSprite;

		public Color NoColor;

		private readonly Image[] locking_images = new Image[5];

		private readonly Text[] locking_texts = new Text[5];

		private void Awake()
		{
			this.button.onClick.AddListener(ClickedBuy);
			for (int i = 0; i < locking_images.Length; i++)
			{
				// Assumes BottomPanelUnlocked has at least five children, each with an Image and a
				// Text on it or below it, found even when inactive.
				locking_images[i] = BottomPanelUnlocked.GetChild(i).GetComponent<Image>();
				locking_texts[i] = locking_images[i].GetComponentInChildren<Text>(true);
			}
		}

		private void ClickedBuy()
		{
			if (!Upgrade.Locked)
			{
				Upgrade.Buy();
				SceneSingleton<MusicPlayer>.Instance.PlayButtonClick();
			}
		}

		public void SetUpgrade(Upgrade upgrade)
		{
			// Runs before the panels are chosen, so subclasses such as AbilityReload can refresh
			// Locked first.
			upgrade.CheckForLock();
			for (int i = 0; i < this.locking_texts.Length; i++)
			{
				// GetValues must return at least five entries; base Upgrade returns null, so only
				// subclasses that override it work here. Each value is shown in seconds, so 3
				// becomes "3s".
				this.locking_texts[i].text = upgrade.GetValues()[i] + "s";
			}
			if (upgrade.Locked)
			{
				this.BottomPanelLocked.gameObject.SetActive(true);
				this.BottomPanelUnlocked.gameObject.SetActive(false);
				this.MainInfoLocked.gameObject.SetActive(true);
				this.MainInfoUnlocked.gameObject.SetActive(false);
			}
			else
			{
				this.BottomPanelLocked.gameObject.SetActive(false);
				this.BottomPanelUnlocked.gameObject.SetActive(true);
				this.MainInfoLocked.gameObject.SetActive(false);
				this.MainInfoUnlocked.gameObject.SetActive(true);
			}
			Upgrade = upgrade;
			Upgrade.UpgradeChanged += RefreshUpgradeVars;
			RefreshUpgradeVars();
		}

		public void RefreshUpgradeVars()
		{
			// Skips repainting once the icon Image is gone or unassigned.
			if (this.icon == null)
			{
				return;
			}
			this.icon.sprite = Upgrade.GetSprite();
			this.name.text = Upgrade.Name;
			this.price.text = ((Upgrade.GetPrice() <= 0) ? "MAX LVL" : Upgrade.GetPrice().ToString());
			this.BoneForPrice.gameObject.SetActive(Upgrade.GetPrice() > 0);
			int currentLevel = Upgrade.CurrentLevel;
			// At level 2, markers 0 and 1 get the past colors, 2 is white, 3 gets TextColorNext
			// and 4 gets NoColor; level 4 leaves no next marker.
			for (int i = 0; i < currentLevel; i++)
			{
				locking_texts[i].color = TextColorOld;
				locking_images[i].color = Color.white;
			}
			locking_texts[currentLevel].color = Color.white;
			locking_images[currentLevel].color = Color.white;
			if (currentLevel < this.locking_texts.Length - 1)
			{
				locking_texts[currentLevel + 1].color = TextColorNext;
				locking_images[currentLevel + 1].color = TextColorNext;
			}
			for (int j = currentLevel + 2; j < this.locking_texts.Length; j++)
			{
				locking_texts[j].color = NoColor;
				locking_images[j].color = NoColor;
			}
		}

		private void OnDestroy()
		{
			Upgrade.UpgradeChanged -= RefreshUpgradeVars;
		}
	}
}
