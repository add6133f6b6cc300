/*
 * One selectable entry in the husky list. SetHusky binds it to a MenuHusky and draws its icon and
 * name. A button click plays the click sound and raises CurrentHuskyChanged with that husky.
 * Refresh redraws the entry after a purchase.
 */
using System;
using Assets.Scripts.Controllers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets
{
    public class HuskyItem : WearableItem
    {
        private MenuHusky husky;
        public Image icon;
        public Text nameText;
        public Button button;
        public Sprite defaultSprite;
        public MenuHusky Husky => husky;
        public event System.Action<MenuHusky> CurrentHuskyChanged;

        private void Start()
        {
            button.onClick.AddListener(() =>
            {
                SceneSingleton<MusicPlayer>.Instance.PlayButtonClick();
                CurrentHuskyChanged?.Invoke(husky);
            });
        }

        public void SetHusky(MenuHusky h)
        {
            husky = h;
            // A locked husky shows defaultSprite instead of its own icon.
            icon.sprite = h.IsUnlocked ? h.Icon : defaultSprite;
            nameText.text = h.Name.ToUpper();
        }

        public void Refresh()
        {
            if (icon == null)
                return;
            icon.sprite = husky.IsUnlocked ? husky.Icon : defaultSprite;
            nameText.text = husky.Name.ToUpper();
            // Besides redrawing, Refresh makes this husky the player's current one in
            // PlayerDataController.
            PlayerDataController.Instance.ChangeHusky(husky);
        }

        public void Buy()
        {
            husky.Buy();
        }

        public void SetSelected(bool selected)
        {
            // A selected entry's button is disabled, so clicking it again cannot re-raise
            // CurrentHuskyChanged.
            button.interactable = !selected;
        }
    }
}
