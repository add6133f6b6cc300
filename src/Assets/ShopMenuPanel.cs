/*
 * Shop screen that forwards swipes from its SwipeDetection to the child ToggleGroupManager, which
 * switches between the husky and scarf tabs.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Controllers;

namespace Assets
{
    public class ShopMenuPanel : MenuPanel
    {
        public RectTransform ContentReference;

        public GameObject ItemPrefab;

        ToggleGroupManager _tgm;

        SwipeDetection _detection;

        protected override void Start()
        {
            base.Start();
            _detection = GetComponent<SwipeDetection>();
            _tgm = GetComponentInChildren<ToggleGroupManager>(); 
            // Both swipe directions end up toggling the tab.
            _detection.SwipedRight += _tgm.OpenLeft;
            _detection.SwipedLeft += _tgm.OpenRight;
        }

        public override void Activate()
        {
            base.Activate();
        }

        /// <summary>
        /// Removes the handlers added in Start so the detector holds no delegates to the toggle
        /// manager.
        /// </summary>
        void OnDestroy()
        {
            _detection.SwipedRight -= _tgm.OpenLeft;
            _detection.SwipedLeft -= _tgm.OpenRight;
        }
    }
}
