/*
 * One entry in the scarves list. SetScarf fills its icon and upper-cased name, and a click plays
 * the button sound and raises CurrentScarfChanged with that scarf.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets
{ 
    public class ScarfItem : WearableItem
    {
        public event Action<Scarf> CurrentScarfChanged;
       
        Scarf scarf;

        public Image icon;
        public Text nameText;
        public Button button;

        public Scarf Scarf
        {
            get { return scarf; }
        }

        void Start()
        {
            button.onClick.AddListener(() => 
            {
                SceneSingleton<MusicPlayer>.Instance.PlayButtonClick();
               
                print("Clicked scarf");
                if (CurrentScarfChanged != null) 
                    CurrentScarfChanged(scarf);
            });
        }

        public void SetScarf(Scarf s)
        {
            // s must be non-null. The stored scarf is what later clicks report, and it stays null
            // if this is never called.
            scarf = s;
            icon.sprite = s.Icon;
            nameText.text = s.Name.ToUpper();
        }
    }
}
