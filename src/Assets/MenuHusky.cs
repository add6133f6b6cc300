/*
 * Describes one selectable husky for the menu. Its icon, ability sprites and texture load from the
 * Resources folder given by path, and its unlock state comes from PlayerPrefs. Buy spends bones
 * through PlayerDataController, stores the unlock under the same key and raises HuskyBought. The
 * static IsHuskyUnlocked records that some husky other than the default "Normal" one is unlocked.
 */
using System;
using System.Linq;
using Assets.Scripts.Controllers;
using UnityEngine;

namespace Assets
{
    public class MenuHusky
    {
        /// <summary>
        /// Shared by all instances and only ever set to true in this class, so once any non-Normal
        /// husky is unlocked or bought it stays true for the rest of the run.
        /// </summary>
        public static bool IsHuskyUnlocked = false;

        public event Action HuskyBought;

        private bool unlocked;
        private Texture texture;
        private Material material;
        private string name;
        private Sprite icon;
        private Type huskyType;
        private Sprite abilityIcon;
        private Sprite abilityIconBackground;
        private string abilityDescription;
        private int price;
        private string key;

        public MenuHusky(string path, int price, string desc)
        {
           
            this.key = path;
            this.price = price;
            Icon = Resources.Load<Sprite>(path + "/icon");
            AbilityIcon = Resources.Load<Sprite>(path + "/specialFill");
            AbilityIconBackground = Resources.Load<Sprite>(path + "/specialBack");
            AbilityDescription = desc;
            Texture = Resources.Load<Texture>(path + "/texture");
            // A path containing "Normal" counts as unlocked without any saved key.
            unlocked = PlayerPrefs.HasKey(path) || path.Contains("Normal");
            if(unlocked && !path.Contains("Normal")) IsHuskyUnlocked = true;
            // The path must contain a '/', or indexing [1] throws. For a path like
            // "Huskies/Arctic", Name becomes "Arctic" and the type looked up is "ArcticHusky".
            String pure = path.Split('/')[1];

            
            Name = pure;

            // A bare type name resolves only to a global-namespace type in the calling assembly or
            // mscorlib; otherwise HuskyType is null.
            huskyType = Type.GetType(pure + "Husky");
           
            
        }

        public Texture Texture
        {
            get { return texture; }
            set { texture = value; }
        }

        public Material Material
        {
            get { return material; }
            set { material = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public Sprite AbilityIcon
        {
            get { return abilityIcon; }
            set { abilityIcon = value; }
        }

        public Sprite AbilityIconBackground
        {
            get { return abilityIconBackground; }
            set { abilityIconBackground = value; }
        }

        public string AbilityDescription
        {
            get { return abilityDescription; }
            set { abilityDescription = value; }
        }

        public Sprite Icon
        {
            get { return icon; }
            set { icon = value; }
        }

        public bool IsUnlocked => unlocked;

        public int Price => price;

        public Type HuskyType => huskyType;


        public void Buy()
        {
            // The check is strictly greater. With 100 bones and a price of 100 nothing happens,
            // while 101 bones buys the husky and leaves 1.
            if (!(PlayerDataController.Instance.Bones > price)) return;
            PlayerDataController.Instance.AddBones(-price);
            unlocked = true;
            PlayerPrefs.SetInt(this.key, 1);
            if(HuskyBought!=null) HuskyBought();
            IsHuskyUnlocked = true;
        }
    }
}
