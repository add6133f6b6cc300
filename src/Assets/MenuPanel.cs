/*
 * Base for menu screens that MenuPanelManager shows and hides by toggling the GameObject. Each
 * panel derives its MenuPanelType from its own class name at Start.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets
{
    public abstract class MenuPanel : MonoBehaviour
    {
        protected MenuPanelManager MenuPanelManagerReference;

        public MenuPanelType MenuPanelType { get; private set; }

        // Use this for initialization
        protected virtual void Start ()
        {
            // Enum.Parse throws ArgumentException unless the subclass name exactly matches a
            // MenuPanelType member.
            this.MenuPanelType =
                (MenuPanelType)Enum.Parse(typeof(MenuPanelType), this.GetType().Name);

        }

        public virtual void Activate()
        {
            gameObject.SetActive(true);
        }

        public void Deactivate()
        {
            gameObject.SetActive(false);
        }

        public void SetMenuPanelManagerReference(MenuPanelManager mpmr)
        {
            MenuPanelManagerReference = mpmr;
        }
    }
}
