/*
 * Two-position graphics-quality switch, where on means GeneralDataController's SettingsEnum is
 * High. ChangeSettings asks the data controller to switch quality and listens only during that
 * call. A GraphicsChanged event moves the handle, and a GraphicsChangedErrorOccured event shows
 * the options error text.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets;
using Assets.Scripts.Controllers;

public class GraphicsSettings : AbstractSettings
{

    public RectTransform Handle;
    public Vector3 HighPosition;
    public Vector3 LowPosition;

    public float AnimationTime = 0.3f;

    public Button button;

    public override void Start()
    {
        this.CurrentStatus = GeneralDataController.Instance.SettingsEnum == GraphicsSettingsEnum.High;
        this.SettingsChanged(this.CurrentStatus);
    }

    public override void SettingsChanged(bool val)
    {
        // Blocks repeated presses for 1 s while the handle moves; EnableButton re-enables the button.
        button.interactable = false;
        Invoke("EnableButton",1.0f);
        // The handle tweens to HighPosition for true and to LowPosition for false, over
        // AnimationTime seconds.
        LeanTween.move(Handle, val
            ? HighPosition
            : LowPosition, AnimationTime);
        base.SettingsChanged(val);
    }

    public override void ChangeSettings()
    {

        SceneSingleton<MusicPlayer>.Instance.PlayButtonClick();

        GeneralDataController.Instance.GraphicsChanged += SettingChangedDummy;

        // show warning popup!
        GeneralDataController.Instance.GraphicsChangedErrorOccured += GraphicsError;
        // TryToChange runs before SettingsEnumChange, so from the second call on the options
        // overlay is up while quality changes.
        FindObjectOfType<OptionsMenuPanel>().TryToChange();
        GeneralDataController.Instance.SettingsEnumChange();
        // The handlers are removed right away, so only events raised synchronously inside
        // SettingsEnumChange reach this control.
        GeneralDataController.Instance.GraphicsChangedErrorOccured -= GraphicsError;
        GeneralDataController.Instance.GraphicsChanged -= SettingChangedDummy;
    }

    void GraphicsError()
    {
        FindObjectOfType<OptionsMenuPanel>().ShowGraphicsError();
    }

    private void SettingChangedDummy(GraphicsSettingsEnum obj)
    {
        SettingsChanged(obj == GraphicsSettingsEnum.High);
    }

    void EnableButton()
    {
        button.interactable = true;
    }
}
