/*
 * While this panel is shown it renders through myHuskyCamera instead of defaultCamera, and
 * disabling the panel swaps the two back.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts
{
    public class MyHuskyMenuPanel : MenuPanel
    {
        public Camera defaultCamera;
        public Camera myHuskyCamera;

        public override void Activate()
        {
            base.Activate();
            defaultCamera.enabled = false;
            myHuskyCamera.enabled = true;
        }

        void OnDisable()
        {
            // Skips the swap when defaultCamera is unassigned or already destroyed.
            if (defaultCamera == null) return;
            defaultCamera.enabled = true;
            myHuskyCamera.enabled = false;
        }
    }
}
