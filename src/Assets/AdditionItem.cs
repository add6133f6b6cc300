/*
 * Shows one purchasable addition as icon, name, price and count, buys it on a button click, and
 * redraws whenever the addition reports a purchase.
 */
using Assets.Scripts;
using UnityEngine;
using UnityEngine.UI;

namespace Assets
{
    public class AdditionItem : MonoBehaviour
    {
        public Addition Addition;

        public Image icon;
        public Text name;
        public Text price;
        public Text count;

        public Button button;

        private void Start()
        {
            button.onClick.AddListener(ClickedBuy);
        }

        private void ClickedBuy()
        {
            Addition.Buy();
            SceneSingleton<MusicPlayer>.Instance.PlayButtonClick();
        }

        public void SetAddition(Addition addition)
        {
            Addition = addition;
            // Subscribing before the immediate refresh keeps the row in step with later purchases;
            // OnDestroy removes this handler.
            Addition.AdditionBought += OnAdditionBought;
            OnAdditionBought();
        }

        private void OnAdditionBought()
        {
            // Without an icon reference nothing is redrawn, so the texts keep their current
            // values.
            if (icon == null)
                return;
            icon.sprite = Addition.Sprite;
            name.text = Addition.Name;
            price.text = Addition.Price.ToString();
            count.text = Addition.Count.ToString();
        }

        private void OnDestroy()
        {
            Addition.AdditionBought -= OnAdditionBought;
        }
    }
}
