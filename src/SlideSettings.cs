/*
 * Slide switch: SettingsChanged tweens Handle to OnPosition or OffPosition over AnimationTime
 * seconds, then updates the bar and raises the event.
 */
using UnityEngine;
using UnityEngine.UI;
public abstract class SlideSettings : BarableSettings
{
    public RectTransform Handle;
    public Vector3 OnPosition;
    public Vector3 OffPosition;

    public float AnimationTime = 0.3f;

    public override void SettingsChanged(bool val)
    {
        LeanTween.move(Handle, val ? OnPosition : OffPosition, AnimationTime);
        base.SettingsChanged(val);
    }
}
