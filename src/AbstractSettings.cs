/*
 * Base for on/off option controls: SettingsChanged stores the value in CurrentStatus and then
 * raises SettingsChangedEvent with the control itself, so subscribers read the new state from
 * CurrentStatus.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
public abstract class AbstractSettings : MonoBehaviour
{
    bool _currentStatus;

    public bool CurrentStatus
    {
        get { return _currentStatus; }
        set { _currentStatus = value; }
    }

    public event Action<AbstractSettings> SettingsChangedEvent;
   
    public virtual void SettingsChanged(bool val)
    {
        this.CurrentStatus = val;
        if (SettingsChangedEvent != null)
        {
            SettingsChangedEvent(this);
        }
    }

    public abstract void Start();
    public abstract void ChangeSettings();
}
