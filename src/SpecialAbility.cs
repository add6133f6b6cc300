using Assets.Scripts;
using Assets.Scripts.Effectors;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The special ability control on the in-game panel. An active ability charges over the Ability
/// Reload time and DoSpecial uses it once charged; a passive one works all run.
/// </summary>
public class SpecialAbility : MonoBehaviour
{
    public Image Background;
    public Image Fill;
    /// <summary>
    /// Speed of an ability that runs through the SpeedEffector; above 1 speeds up.
    /// </summary>
    public float SpecialSpeed = 1.15f;

    public bool IsPassive { get; set; }

    private float _reloadTime;
    private float _charge;

    public void ChangeSprite(string huskyName)
    {
        Background.sprite = Resources.Load<Sprite>("Husky/" + huskyName + "/specialBack");
        Fill.sprite = Resources.Load<Sprite>("Husky/" + huskyName + "/specialFill");
    }

    public void SetReload(AbilityReload reload)
    {
        _reloadTime = reload.Durations[reload.CurrentLevel];
        _charge = 0;
    }

    private bool IsCharged
    {
        get { return !IsPassive && _charge >= _reloadTime; }
    }

    private void Update()
    {
        if (IsPassive)
        {
            Fill.fillAmount = 1;
            return;
        }
        _charge = Mathf.Min(_charge + Time.deltaTime, _reloadTime);
        Fill.fillAmount = _reloadTime > 0 ? _charge / _reloadTime : 1;
    }

    public void DoSpecial()
    {
        if (!IsCharged || !Husky.Active.IsSpecialUsable())
            return;
        HuskyEffector effector = EffectorParent.GetEffector(Husky.Active.GetEffectorType());
        SpeedEffector speedEffector = effector as SpeedEffector;
        if (speedEffector != null)
            speedEffector.DoEffect(Husky.Active.SpecialHuskyDuration, SpecialSpeed);
        else
            effector.DoEffect(Husky.Active.SpecialHuskyDuration);
        // The charge starts again from empty.
        _charge = 0;
    }
}
