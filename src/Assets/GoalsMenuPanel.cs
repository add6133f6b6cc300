using System.Collections.Generic;
using UnityEngine;

namespace Assets
{
    /// <summary>
    /// Lists the goals, one row each, and pays a ready reward when its row is clicked.
    /// </summary>
    public class GoalsMenuPanel : MenuPanel
    {
        public RectTransform ContentReference;

        public GameObject ItemPrefab;

        private List<GoalItem> _items = new List<GoalItem>();

        protected override void Start()
        {
            base.Start();
            foreach (var goal in GoalManager.Instance.Goals)
            {
                var itemGo = Instantiate(ItemPrefab);
                itemGo.transform.SetParent(ContentReference, false);
                var item = itemGo.GetComponent<GoalItem>();
                item.SetGoal(goal);
                _items.Add(item);
            }
        }

        /// <summary>
        /// Progress may have changed in a run since the rows were made.
        /// </summary>
        public override void Activate()
        {
            base.Activate();
            _items.ForEach(x => x.Refresh());
        }
    }
}
