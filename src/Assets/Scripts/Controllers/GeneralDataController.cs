/*
 * Holds the app's settings in one shared instance. Each setting raises its own event whenever it
 * is set, even to the same value. Init loads the settings from PlayerPrefs through the setters, so
 * listeners attached before Init receive the loaded values. The ApplyChange_ methods write current
 * values back as 1 or 0. The graphics setting also applies a Unity quality level and reports
 * failure through a separate event.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering;

namespace Assets.Scripts.Controllers
{
    public class GeneralDataController
    {
        /// <summary>
        /// Created eagerly; the private setter is the only other way to replace it.
        /// </summary>
        private static GeneralDataController instance = new GeneralDataController();

        #region Events
        public event Action<bool> SoundChanged;
        public event Action<bool> MusicChanged;
        public event Action<bool> VibrationsChanged;
        public event Action<bool> FacebookChanged;
        public event Action<bool> SocialChanged;
        public event Action<bool> ScreenChanged;

        public event Action<GraphicsSettingsEnum> GraphicsChanged;
        public event Action GraphicsChangedErrorOccured;
        #endregion //Events

        #region Getters/Setters - Documented variables
        public static GeneralDataController Instance
        {
            get
            {
                return GeneralDataController.instance;
            }
            private set
            {
                GeneralDataController.instance = value;
            }
        }

        private bool _sounds;
        public bool Sounds
        {
            get
            {
                return _sounds;
            }
            // Each flag setter follows this pattern: store the value, then notify only if anyone
            // subscribed.
            set
            {
                _sounds = value;
                if (SoundChanged != null)
                    SoundChanged(value);
            }
        }

        private bool _music;
        public bool Music
        {
            get
            {
                return _music;
            }
            set
            {
                _music = value;
                if (MusicChanged != null)
                    MusicChanged(value);
            }
        }

        private bool _vibrations;
        public bool Vibrations
        {
            get
            {
                return _vibrations;
            }
            set
            {
                _vibrations = value;
                if (VibrationsChanged != null)
                    VibrationsChanged(value);
            }
        }

        private bool _facebook;
        public bool Facebook
        {
            get
            {
                return _facebook;
            }
            set
            {
                _facebook = value;
                if (FacebookChanged != null)
                    FacebookChanged(value);
            }
        }

        private bool _social;
        public bool Social
        {
            get
            {
                return _social;
            }
            set
            {
                _social = value;
                if (SocialChanged != null)
                    SocialChanged(value);
            }
        }

        private bool _screen;
        public bool Screen
        {
            get
            {
                return _screen;
            }
            set
            {
                _screen = value;
                if (ScreenChanged != null)
                    ScreenChanged(value);
            }
        }

        private GraphicsSettingsEnum _graphicsSettingsEnum;
        public GraphicsSettingsEnum SettingsEnum
        {
            get
            {
                return _graphicsSettingsEnum;
            }
            // The enum's int value is used as a quality level index, so its members must line up
            // with the project's quality levels. The field and GraphicsChanged change only after
            // SetQualityLevel returns. On ApplicationException the old value stays and
            // GraphicsChangedErrorOccured fires instead. Other exceptions propagate.
            set
            {
                try
                {
                    Debug.Log("BEFORE THROW");
                    Debug.Log("AFTER THROW");
                    QualitySettings.SetQualityLevel((int)value);
                    _graphicsSettingsEnum = value;

                    if (GraphicsChanged != null)
                        GraphicsChanged(value);
                }
                catch (ApplicationException)
                {
                    if (GraphicsChangedErrorOccured != null)
                        GraphicsChangedErrorOccured();
                }
            }
        }
        #endregion //Getters/Setters - Documented variables

        #region Methods
        /// <summary>
        /// Flags are stored as ints, and only 1 reads as true. Sounds, Music, Vibrations and Screen
        /// default to on; Facebook and Social default to off.
        /// </summary>
        public void Init()
        {
            Sounds = PlayerPrefs.GetInt("Sounds", 1) == 1;
            Music = PlayerPrefs.GetInt("Music", 1) == 1;
            Vibrations = PlayerPrefs.GetInt("Vibrations", 1) == 1;
            this.Facebook = PlayerPrefs.GetInt("Facebook", 0) == 1;
            Social = PlayerPrefs.GetInt("Social", 0) == 1;
            Screen = PlayerPrefs.GetInt("Screen", 1) == 1;
            // A missing key gives 0, cast straight to GraphicsSettingsEnum.
            SettingsEnum = (GraphicsSettingsEnum)PlayerPrefs.GetInt("SettingsEnum", 0);
            Debug.Log("Loaded settings from PlayerPrefs: " + this.SettingsEnum);
        }

        /// <summary>
        /// The argument is ignored; the current property value is written.
        /// </summary>
        public void ApplyChange_Sounds(AbstractSettings obj)
        {
            PlayerPrefs.SetInt("Sounds", Sounds ? 1 : 0); ;
        }

        public void ApplyChange_Music(AbstractSettings obj)
        {
            PlayerPrefs.SetInt("Music", Music ? 1 : 0);
        }

        public void ApplyChange_Vibrations(AbstractSettings obj)
        {
            PlayerPrefs.SetInt("Vibrations", Vibrations ? 1 : 0);
        }

        public void ApplyChange_Facebook(AbstractSettings obj)
        {
            PlayerPrefs.SetInt("Facebook", Facebook ? 1 : 0);
        }

        public void ApplyChange_Social(AbstractSettings obj)
        {
            PlayerPrefs.SetInt("Social", Social ? 1 : 0);
        }

        public void ApplyChange_Screen(AbstractSettings obj)
        {
            PlayerPrefs.SetInt("Screen", Screen ? 1 : 0);
        }

        /// <summary>
        /// Unlike the other methods, this stores obj.CurrentStatus as 1 or 0, and Init casts that
        /// number back to GraphicsSettingsEnum.
        /// </summary>
        public void ApplyChange_Graphics(AbstractSettings obj)
        {
            PlayerPrefs.SetInt("SettingsEnum", obj.CurrentStatus ? 1 : 0);
        }

        /// <summary>
        /// High becomes Low, and any other value becomes High.
        /// </summary>
        public void SettingsEnumChange()
        {
            SettingsEnum = (SettingsEnum == GraphicsSettingsEnum.High) ? GraphicsSettingsEnum.Low : GraphicsSettingsEnum.High;
        }
        #endregion //Methods
    }
}
