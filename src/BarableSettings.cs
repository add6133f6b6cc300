/*
 * Settings control with a colored bar: SettingsChanged swaps the bar sprite to match the value
 * before the base stores it and raises the event.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class BarableSettings : AbstractSettings
{
    public Image ColorBarImage;
    public Sprite OnBarSprite;
    public Sprite OffBarSprite;

    public override void SettingsChanged(bool val)
    {
        ColorBarImage.sprite = val ? OnBarSprite : OffBarSprite;
        base.SettingsChanged(val);
    }
}
