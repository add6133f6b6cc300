using System;
using System.Linq;
using System.Reflection;
using Assets.Scripts.Controllers;
using UnityEngine;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Starts the game as the host does, from empty prefs and a fixed seed, and plays typed commands.
    /// </summary>
    public static class Game
    {
        public static void Start(int seed = 7, int bones = 0, string prefs = null)
        {
            Fresh();
            if (bones > 0) PlayerPrefs.SetInt("Bones", bones);
            Host.Program.Start(seed, prefs);
            Do("wait 0.5");
        }

        /// <summary>A second start of the game on the prefs the first saved to the file.</summary>
        public static void Restart(string prefs, int seed = 7)
        {
            Do("quit");
            Start(seed, 0, prefs);
        }

        public static string TempPrefs()
        {
            string path = System.IO.Path.GetTempFileName();
            System.IO.File.Delete(path);
            return path;
        }

        /// <summary>Empty prefs, no objects, and the game's static state as at a new start.</summary>
        public static void Fresh()
        {
            Engine.Reset();
            PlayerDataController.Instance = new PlayerDataController();
            GoalManager.Instance = new GoalManager();
            SetStatic(typeof(GeneralDataController), "instance", Activator.CreateInstance(typeof(GeneralDataController), true));
            Assets.MenuHusky.IsHuskyUnlocked = false;
            Ghost.firstBusted = null;
            Ghost.UnPause();
            PathGenerator.first = true;
            Difficulty.Counter = 0;
            InGamePanelManager.bonesIsUp = InGamePanelManager.aboutIsUp = false;
            SetStatic(typeof(Assets.Scripts.SceneActiveObjects.Puddle), "countColliding", 0);
            TELSALIA.FBManager.ForgetSession();
            var db = Firebase.Database.FirebaseDatabase.DefaultInstance;
            ((System.Collections.IDictionary)db.GetType().GetField("values", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(db)).Clear();
            Application.isMobilePlatform = false;
            Application.OpenedUrls.Clear();
            Debug.Output = s => { };
        }

        static void SetStatic(Type type, string field, object value)
        {
            type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, value);
        }

        /// <summary>Runs the commands a player types, one a line.</summary>
        public static void Do(params string[] commands)
        {
            foreach (string c in commands) Host.Program.Run(c);
            // A script's exception is logged by the engine and the game goes on, so it is checked here.
            if (Engine.Errors.Count > 0) throw new Exception("The game threw", Engine.Errors[0]);
        }

        /// <summary>From the start to the menu, then into a run past the tutorial.</summary>
        public static void ToRun(int seed = 7, int bones = 0)
        {
            Start(seed, bones);
            Do("wait 0.5", "click Play", "wait 0.2", "click Tutorial");
        }

        public static GameObject Named(string name)
        {
            return GameObject.Find(name);
        }

        public static string Text(string name)
        {
            return GameObject.Find(name).GetComponent<Text>().text;
        }

        public static string Screen()
        {
            return Host.Program.Screen();
        }
    }
}
