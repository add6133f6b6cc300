/*
 * Boots the game when the scene starts: it caps the frame rate, initialises both data controllers,
 * then seeds defaults when saved data is empty. Huskies and scarves are added only when no huskies
 * exist. Upgrades, additions and the ten goals are added only when no upgrades exist, and
 * Register9 closes that block. Start and OnDestroy hand off to PlayerDataController, and
 * GoalManager saves on destroy.
 */
using System.Linq;
using Assets;
using Assets.Scripts;
using Assets.Scripts.Controllers;
using Assets.Scripts.Goals;
using UnityEngine;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;

public class Initializer : MonoBehaviour
{
    // Use this for initialization
    void Awake()
    {
        Application.targetFrameRate = 30;


        GeneralDataController.Instance.Init();
        PlayerDataController.Instance.Init();
        // Each husky takes a resource path, a price and an ability description. The free first
        // husky has an empty description.
        if (PlayerDataController.Instance.Huskies.Count <= 0)
        {
            PlayerDataController.Instance.AddHusky(new MenuHusky("Husky/Normal", 0, string.Empty));
            PlayerDataController.Instance.AddHusky(new MenuHusky("Husky/SlowMo", 1000, "Able to slow down time"));
            PlayerDataController.Instance.AddHusky(new MenuHusky("Husky/Zombie", 2500, "Not affected by poisoned bones"));
            PlayerDataController.Instance.AddHusky(new MenuHusky("Husky/H2O", 6000, "Not affected by water and ice"));
            PlayerDataController.Instance.AddHusky(new MenuHusky("Husky/Ghost", 10000, "Able to walk through objects"));
            PlayerDataController.Instance.AddHusky(new MenuHusky("Husky/Foxy", 10000, "Able to speed up"));

            // Every scarf name here except Default matches a scarf string handed out by the top
            // goal rewards below.
            PlayerDataController.Instance.AddScarf(new Scarf("Scarf/Default"));
            PlayerDataController.Instance.AddScarf(new Scarf("Scarf/Green"));
            PlayerDataController.Instance.AddScarf(new Scarf("Scarf/Brown"));
            PlayerDataController.Instance.AddScarf(new Scarf("Scarf/Blue"));
            PlayerDataController.Instance.AddScarf(new Scarf("Scarf/Pink"));
            PlayerDataController.Instance.AddScarf(new Scarf("Scarf/Orange"));
            PlayerDataController.Instance.AddScarf(new Scarf("Scarf/Turquoise"));
            PlayerDataController.Instance.AddScarf(new Scarf("Scarf/Pirate"));
            PlayerDataController.Instance.AddScarf(new Scarf("Scarf/Adra"));
            PlayerDataController.Instance.AddScarf(new Scarf("Scarf/Savior"));
            PlayerDataController.Instance.AddScarf(new Scarf("Scarf/Legendary"));
        }

        // This returns early when upgrades already exist, so goals are added to the static
        // GoalManager only on this seeding path.
        if (PlayerDataController.Instance.Upgrades.Count > 0)
            return;

        PlayerDataController.Instance.AddUpgrade(
            new HeadLamp("HeadLamp", new[] {500, 1000, 3000, 10000}, new[] {10f, 12f, 15f, 17f, 20f}));
        PlayerDataController.Instance.AddUpgrade(new AbilityReload("Ability Reload", new[] {500, 1000, 3000, 10000},
            new[] {30f, 27f, 25f, 22f, 20f}));
        PlayerDataController.Instance.AddAddition(new DoubleBones("Double Bones", 20));
        PlayerDataController.Instance.AddAddition(new Headstart("HeadStart", 100));
        PlayerDataController.Instance.AddAddition(new Revive("Revive", 150));

        // Each goal gets a key, threshold counts, one reward per threshold, a description
        // containing *** and an achievement id. Each reward's first argument repeats the goal key.
        GoalManager.Instance.AddGoal(new MultiGoal(0,
            new[] {100, 500, 2000},
            new[]
            {
                new Reward(0, 100), new Reward(0, 200),
                new Reward(0, 500, "Green")
            }, "Hit *** trees", "ACHIEVEMENT_ID_0"));
        GoalManager.Instance.AddGoal(new MultiGoal(1,
            new[] {100, 500, 2000},
            new[]
            {
                new Reward(1, 100), new Reward(1, 200),
                new Reward(1, 500, "Brown")
            }, "Hit *** rocks", "ACHIEVEMENT_ID_1"));
        GoalManager.Instance.AddGoal(new MultiGoal(2,
            new[] {200, 500, 1000},
            new[]
            {
                new Reward(2, 100), new Reward(2, 200),
                new Reward(2, 500, "Blue")
            }, "Run *** meters in one run", "ACHIEVEMENT_ID_2"));
        GoalManager.Instance.AddGoal(new MultiGoal(3,
            new[] {5000, 30000, 80000},
            new[]
            {
                new Reward(3, 100), new Reward(3, 200),
                new Reward(3, 500, "Pink")
            }, "Run *** meters in total", "ACHIEVEMENT_ID_3"));
        GoalManager.Instance.AddGoal(new MultiGoal(4,
            new[] {30, 60, 100},
            new[]
            {
                new Reward(4, 100), new Reward(4, 200),
                new Reward(4, 500, "Orange")
            }, "Collect *** bones in one run", "ACHIEVEMENT_ID_4"));
        GoalManager.Instance.AddGoal(new MultiGoal(5,
            new[] {200, 1000, 5000},
            new[]
            {
                new Reward(5, 100), new Reward(5, 200),
                new Reward(5, 500, "Turquoise")
            }, "Collect *** bones in total", "ACHIEVEMENT_ID_5"));
        // Key 6 is the key HuskiesPanel registers under, and it emits 1 for each husky bought.
        GoalManager.Instance.AddGoal(new MultiGoal(6, //buy 1 huskys
            new[] {1, 3, 5},
            new[]
            {
                new Reward(6, 100), new Reward(6, 200),
                new Reward(6, 500, "Pirate")
            }, "Unlock *** huskies", "ACHIEVEMENT_ID_6"));
        GoalManager.Instance.AddGoal(new MultiGoal(7,
            new[] {1},
            new[]
            {
                new Reward(7, 500, "Adra")
            }, "Buy anything in bones store", "ACHIEVEMENT_ID_7"));
        GoalManager.Instance.AddGoal(new MultiGoal(8, //save 10 puppies
            new[] {10, 70, 200},
            new[]
            {
                new Reward(8, 100), new Reward(8, 200),
                new Reward(8, 500, "Savior")
            }, "Save *** puppies", "ACHIEVEMENT_ID_8"));
        // Its single threshold of 9 equals the number of other goals that Register9 hooks to it.
        GoalManager.Instance.AddGoal(new MultiGoal(9, //complete all other goals
            new[] {9},
            new[]
            {
                new Reward(9, 1000, "Legendary")
            }, "Complete all other goals", "ACHIEVEMENT_ID_9"));
        // This must follow every AddGoal, or goals added later would not be tied to goal 9.
        GoalManager.Instance.Register9();
    }

    private void Start()
    {
        PlayerDataController.Instance.Start();
    }

    private void OnDestroy()
    {
        // Player data is torn down first, then GoalManager saves everything through
        // PlayerDataController.
        PlayerDataController.Instance.OnDestroy();
        GoalManager.Instance.OnDestroy();
    }
}
