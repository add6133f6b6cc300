using Assets.Scripts.Goals;
using UnityEngine;
using UnityEngine.UI;

namespace Assets
{
    /// <summary>
    /// One goal in the goals list: its text, progress and icon; clicking takes its ready reward.
    /// </summary>
    public class GoalItem : MonoBehaviour
    {
        private Goal goal;
        public Image icon;
        public Text nameText;
        public Text progressText;
        public Button button;

        private void Start()
        {
            button.onClick.AddListener(TakeReward);
        }

        public void SetGoal(Goal g)
        {
            goal = g;
            Refresh();
        }

        public void Refresh()
        {
            float[] partial = goal.GetPartialStatus();
            // The status is the current tier, which equals the tier count once the goal is done.
            int tier = Mathf.Min(goal.GetStatus(), partial.Length - 1);
            icon.sprite = goal.GetIcon(goal.GetStatus());
            nameText.text = goal.GetText().ToUpper();
            progressText.text = (int)Mathf.Clamp(partial[tier], 0, 100) + " %";
            button.interactable = goal.IsReadyToBlink();
        }

        private void TakeReward()
        {
            SceneSingleton<MusicPlayer>.Instance.PlayButtonClick();
            Reward reward = goal.TakeReward();
            if (reward != null)
                GoalManager.Instance.TakeReward(reward);
            Refresh();
        }
    }
}
