/*
 * Builds the husky shop. Start creates one HuskyItem per husky in PlayerDataController. Clicks on
 * items and purchases both lead into OnCurrentHuskyChanged, which moves the selection, saves the
 * current husky and redraws the ability, price and buy button. Each purchase also emits 1 on this
 * panel's Emitted event, which GoalManager routes to goal key 6.
 */
using System.Collections.Generic;
using Assets;
using Assets.Scripts.Controllers;
using UnityEngine;
using UnityEngine.UI;

public class HuskiesPanel : MonoBehaviour, IGoalEmitter
{
    public GameObject HuskyPrefab;
    public RectTransform ContentRef;
    private MenuHusky _currentHusky;
    public Button BuyButton;
    public Text AbilityDescription;
    public Image AbilityIcon;
    public Image BoneIcon;
    public Text PriceText;
    public Text OwnedText;
    private SoundInvoker soundInvoker;


    private List<HuskyItem> _huskyItems = new List<HuskyItem>();
    public event System.Action<int> Emitted;

    private void Awake()
    {
        soundInvoker = GetComponent<SoundInvoker>();
    }

    private void Start()
    {
        for (int i = 0; i < PlayerDataController.Instance.Huskies.Count; i++)
        {
            var itemGo = Instantiate(HuskyPrefab);
            // Passing false keeps the prefab's local layout under the content rect.
            itemGo.transform.SetParent(ContentRef, false);
            var item = itemGo.GetComponent<HuskyItem>();
            _huskyItems.Add(item);
            item.CurrentHuskyChanged += OnCurrentHuskyChanged;
            item.SetHusky(PlayerDataController.Instance.Huskies[i]);
        }

        for (int i = 0; i < PlayerDataController.Instance.Huskies.Count; i++)
        {
            // Items were created in the same order as Huskies, so index i pairs each husky with
            // its own item. Unbind relies on the same pairing.
            PlayerDataController.Instance.Huskies[i].HuskyBought += _huskyItems[i].Refresh;
            PlayerDataController.Instance.Huskies[i].HuskyBought += OnHuskyBought;
        }

        GoalManager.Instance.Register(this, 6);
    }

    private void OnEnable()
    {
        // On first activation OnEnable runs before Start, so the item list may still be empty here
        // and only the detail area gets drawn.
        OnCurrentHuskyChanged(PlayerDataController.Instance.GetCurrentHusky());
    }

    private void OnHuskyBought()
    {
        Emitted?.Invoke(1);
        // Re-running with the same husky redraws the details now that it is unlocked.
        OnCurrentHuskyChanged(_currentHusky); //refresh
        soundInvoker.PlaySound();
    }

    public void OnCurrentHuskyChanged(MenuHusky husky)
    {
        foreach (var hi in _huskyItems)
        {
            // The deselect check comes first, so reselecting the current husky leaves it selected.
            if (hi.Husky == _currentHusky)
                hi.SetSelected(false);

            if (hi.Husky == husky)
                hi.SetSelected(true);
        }

        _currentHusky = husky;
        PlayerDataController.Instance.ChangeHusky(husky);

        AbilityDescription.text = husky.IsUnlocked ? husky.AbilityDescription.ToUpper() : string.Empty;
        BuyButton.interactable = husky.IsUnlocked ? false : true;
        // Old listeners are cleared so that the buy button buys only the husky shown.
        BuyButton.onClick.RemoveAllListeners();
        BuyButton.onClick.AddListener(husky.Buy);
        PriceText.gameObject.SetActive(!husky.IsUnlocked);
        OwnedText.gameObject.SetActive(husky.IsUnlocked);
        PriceText.text = husky.Price.ToString();
        AbilityIcon.sprite = husky.IsUnlocked? husky.AbilityIcon : husky.AbilityIconBackground;
        BoneIcon.gameObject.SetActive(!husky.IsUnlocked);
    }

    private void OnDestroy()
    {
        GoalManager.Instance.UnRegister(this, 6);
        Unbind();
    }

    private void Unbind()
    {
        for (int i = 0; i < PlayerDataController.Instance.Huskies.Count; i++)
        {
            PlayerDataController.Instance.Huskies[i].HuskyBought -= _huskyItems[i].Refresh;
            PlayerDataController.Instance.Huskies[i].HuskyBought -= OnHuskyBought;
        }
    }
}
