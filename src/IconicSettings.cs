/*
 * Adds an icon on top of the bar. SettingsChanged swaps the icon sprite and runs DoAction only
 * when turning on, before the bar updates and the event fires.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
public abstract class IconicSettings : BarableSettings {

    public Image IconImage;

    public Sprite OnIconSprite;
    public Sprite OffIconSprite;

    
    public override void SettingsChanged(bool val)
    {
        IconImage.sprite = val ? OnIconSprite : OffIconSprite;
        if(DoAction!=null && val)DoAction();
        base.SettingsChanged(val);
    }

    protected Action DoAction;
}
