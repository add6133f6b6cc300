using Assets.Scripts.Controllers;
using UnityEngine;

namespace Assets
{
    /// <summary>
    /// The bones store with its upgrades and additions; emits to goal 7 once per purchase made in it.
    /// </summary>
    public class BonesMenuPanel : MenuPanel, IGoalEmitter
    {
        public event System.Action<int> Emitted;

        protected override void Start()
        {
            base.Start();
            foreach (var upgrade in PlayerDataController.Instance.Upgrades.Values)
                upgrade.UpgradeChanged += OnBought;
            foreach (var addition in PlayerDataController.Instance.Additions.Values)
                addition.AdditionBought += OnBought;
            // Key 7 is the buy-anything-in-bones-store goal set up in Initializer.
            GoalManager.Instance.Register(this, 7);
        }

        private void OnBought()
        {
            Emitted?.Invoke(1);
        }

        private void OnDestroy()
        {
            foreach (var upgrade in PlayerDataController.Instance.Upgrades.Values)
                upgrade.UpgradeChanged -= OnBought;
            foreach (var addition in PlayerDataController.Instance.Additions.Values)
                addition.AdditionBought -= OnBought;
            GoalManager.Instance.UnRegister(this, 7);
        }
    }
}
