/*
 * Plays whole runs through the host's scenes, driving input with Game.Do and reading the scene
 * with Unity's object lookups. Player and Pieces search the scene on every access, so they always
 * reflect the current scene, pieces spawned or destroyed since the last call included. Buy spends
 * bones in the store before a run, and InTheWay puts clones of a piece's own prefabs in front of
 * the husky. RuleTests reuses InTheWay. RunWithRevives keeps a run going through crashes by
 * pressing Continue, and Heading turns the husky's yaw into a signed angle for the steering range
 * checks. Firebase and FBManager singletons are shared across facts, so each fact logs in or sets
 * its own values first.
 */
using System.Linq;
using Assets;
using Assets.Scripts.Controllers;
using Assets.Scripts.Effectors;
using Assets.Scripts.SceneActiveObjects;
using TELSALIA;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The run, played through the host's scenes as a player would.
    /// </summary>
    public class RunTests
    {
        /// <summary>
        /// FindGameObjectWithTag returns null when nothing is tagged "Player", so reading this
        /// outside a run scene throws NullReferenceException.
        /// </summary>
        static Transform Player { get { return GameObject.FindGameObjectWithTag("Player").transform; } }

        static PathPiece[] Pieces { get { return Object.FindObjectsOfType<PathPiece>(); } }

        /// <summary>Buys in the bones store, by the row's name, as many times as asked.</summary>
        static void Buy(string addition, int times)
        {
            // Opens the bones store. First throws InvalidOperationException if no row carries the
            // given addition name.
            Game.Do("click BonesButton");
            var item = Object.FindObjectsOfType<AdditionItem>().First(a => a.Addition.Name == addition);
            // Invokes the row's click handlers directly, so times 0 buys nothing and each call is
            // one purchase attempt.
            for (int i = 0; i < times; i++) item.button.onClick.Invoke();
            // Escape closes the store again.
            Game.Do("key Escape");
        }

        /// <summary>Puts a clone of the trail's own prefab in the husky's way.</summary>
        internal static GameObject InTheWay(System.Func<PathPiece, GameObject[]> array, string name, float ahead = 1.5f)
        {
            // Only the first piece found is searched, and the prefab is matched by exact object
            // name.
            GameObject prefab = array(Pieces[0]).First(p => p.name == name);
            // The clone goes straight ahead along world forward from the husky's current position,
            // with no rotation. It is returned so a caller can move it or read its components.
            return Object.Instantiate(prefab, Player.position + Vector3.forward * ahead, Quaternion.identity);
        }

        [Fact]
        public void TrailPiecesJoinScatterAndGo()
        {
            Game.Start(bones: 1000);
            Buy("HEADSTART", 1);
            Game.Do("click Play", "wait 0.1");
            // Right after Play only one piece exists.
            PathPiece first = Pieces.Single();
            Assert.NotNull(first.transform.Find("Signs_FBX"));
            var blocks = first.GetComponentsInChildren<Obstacle>();
            // The first piece has 47 obstacles, all more than 12 units past its origin, so the
            // start of the trail is clear.
            Assert.Equal(47, blocks.Length);
            Assert.True(blocks.All(b => b.transform.position.z > first.transform.position.z + 12));
            // More than one distinct yaw among the obstacles shows they are turned at random
            // rather than placed all alike.
            Assert.True(blocks.Select(b => b.transform.eulerAngles.y).Distinct().Count() > 1);
            Game.Do("click Tutorial", "click HeadStart", "wait 1");
            // The merged mesh is kept so its destruction can be checked along with its piece.
            Mesh merged = first.GetComponentsInChildren<MeshFilter>().First(f => f.name.StartsWith("GroupOf")).sharedMesh;
            PathPiece second = Pieces.First(p => p != first);
            // The next piece starts exactly at the first piece's Connection child. It has no signs
            // and carries 71 obstacles.
            Assert.Equal(first.transform.Find("Connection").position, second.transform.position);
            Assert.Null(second.transform.Find("Signs_FBX"));
            Assert.Equal(71, second.GetComponentsInChildren<Obstacle>().Length);
            Game.Do("wait 2");
            // Two seconds on, both the passed piece and its merged mesh are destroyed, which
            // Unity's bool conversion reports as false.
            Assert.False(first);
            Assert.False(merged);
            Assert.True(Difficulty.Counter >= 3);
        }

        [Fact]
        public void PlayerInitializerDressesTheHuskyAndSetsItsAbilityAndLamp()
        {
            Game.Start(bones: 3100);
            // With 3100 bones this buys one headlamp level in the bones store, then the ZOMBIE
            // husky in the shop, before the run starts.
            Game.Do("click BonesButton", "click Buy", "key Escape", "click Shop", "click ZOMBIE", "click Buy", "key Escape", "click Play", "wait 0.1");
            Assert.IsType<ZombieHusky>(Husky.Active);
            var ability = Object.FindObjectOfType<SpecialAbility>();
            Assert.True(ability.IsPassive);
            Assert.Equal("Husky/Zombie/specialBack", ability.Background.sprite.name);
            Assert.True(Player.GetComponentInChildren<ControlEffector>().blockSwiching);
            // One lamp level gives a battery of 12.
            Assert.Equal(12f, Object.FindObjectOfType<FlashLight>().MaxBatteryLife);
            Material[] materials = Player.GetComponentInChildren<SkinnedMeshRenderer>().sharedMaterials;
            // Material slot 0 takes the chosen husky's texture and slot 1 the scarf's.
            Assert.Equal(PlayerDataController.Instance.GetCurrentHusky().Texture, materials[0].mainTexture);
            Assert.Equal(PlayerDataController.Instance.GetCurrentScarf().Texture, materials[1].mainTexture);
        }

        [Fact]
        public void KeysMouseAndButtonsSteerWithinTheAngle()
        {
            Game.ToRun();
            Game.Do("hold A 0.5");
            Assert.True(Player.position.x < -0.5f);
            // The upper bound of 35.1 allows a turn of up to about 35 degrees either way, with a
            // small margin.
            Assert.InRange(Heading, -35.1f, -1f);
            Game.Do("hold RightArrow 1.5");
            Assert.InRange(Heading, 1f, 35.1f);
            Game.Do("touch MoveLeft 1");
            Assert.InRange(Heading, -35.1f, -1f);
            // With the control effect active, D must turn left instead of right.
            EffectorParent.GetEffector(typeof(ControlEffector)).DoEffect(5);
            Game.Do("hold D 1");
            Assert.InRange(Heading, -35.1f, -1f);
        }

        /// <summary>The husky's turn, left negative.</summary>
        static float Heading
        {
            // eulerAngles.y lies in 0 to 360, so anything over 180 is shifted down; for example
            // 340 becomes -20.
            get { float a = Player.eulerAngles.y; return a > 180 ? a - 360 : a; }
        }

        [Fact]
        public void PickupsScoreAndStartTheirEffects()
        {
            Game.ToRun();
            InTheWay(p => p.Bone, "Bone");
            Game.Do("wait 0.5");
            // One bone picked up gives a run total of 1.
            Assert.Equal(1, PlayerScore.ThisPlayerScore.Bones);

            InTheWay(p => p.Bonuses, "Speeder");
            Game.Do("wait 0.5");
            var speed = (SpeedEffector)EffectorParent.GetEffector(typeof(SpeedEffector));
            Assert.Equal(1.15f, speed.Speed);
            Assert.True(Game.Named("SpeedIndicator").activeSelf);

            InTheWay(p => p.Bonuses, "TimeObject");
            Game.Do("wait 0.3");
            // The time pickup slows the game clock to 0.7.
            Assert.Equal(0.7f, Time.timeScale);

            InTheWay(p => p.Bonuses, "Switcher");
            Game.Do("wait 0.3");
            Assert.True(((ControlEffector)EffectorParent.GetEffector(typeof(ControlEffector))).IsSwitched);

            InTheWay(p => p.Bonuses, "Ghoster");
            Game.Do("wait 0.3");
            Assert.Equal(LayerMask.NameToLayer("Immortal"), Player.gameObject.layer);

            InTheWay(p => p.Bonuses, "Flare");
            // Two seconds after the flare, the lamp's light is off.
            Game.Do("wait 2");
            Assert.False(Object.FindObjectOfType<FlashLight>().light.enabled);

            // Placed 5 units ahead so it is inspected before the husky reaches it; it must carry
            // exactly one pickup component.
            var random = InTheWay(p => p.Bonuses, "RandomObject", 5);
            Assert.Single(random.GetComponents<PickupableActionableMonoBehaviour>());

            InTheWay(p => p.Puppy, "Puppy");
            Game.Do("wait 0.3");
            // After the puppy the run's bones are 6.
            Assert.Equal(6, PlayerScore.ThisPlayerScore.Bones);

            Transform puddle = Pieces[0].transform.Find("Puddle");
            GameObject wanderer = InTheWay(p => p.Puppy, "Puppy", 12);
            // The puddle is moved onto a puppy 12 units ahead. Its particles play only outside
            // winter.
            puddle.position = wanderer.transform.position;
            Game.Do("wait 0.2");
            Assert.True(wanderer.GetComponentInChildren<ParticleSystem>().isPlaying == !PathGenerator.IsWinter);
            // Moved just ahead of the husky, the puddle slows it to 0.8 and sets the special audio
            // source to full volume.
            puddle.position = Player.position + Vector3.forward;
            Game.Do("wait 0.2");
            Assert.Equal(0.8f, speed.Speed);
            Assert.Equal(1f, PlayerScore.ThisPlayerScore.RunAudioManager.SpecialSource.volume);

            // After eight more seconds all effects are over: speed, time scale, layer and lamp are
            // back to normal and the speed indicator is gone.
            Game.Do("wait 8");
            Assert.Equal(1f, speed.Speed);
            Assert.Equal(1f, Time.timeScale);
            Assert.False(Game.Named("SpeedIndicator"));
            Assert.Equal(LayerMask.NameToLayer("Husky"), Player.gameObject.layer);
            Assert.True(Object.FindObjectOfType<FlashLight>().light.enabled);
        }
    
        /// <summary>Plays on, continuing with a Revive after each crash while one is owned.</summary>
        static void RunWithRevives(float seconds)
        {
            // Steps in half seconds, so 11 seconds is 22 steps; a crash panel seen after any step
            // is answered with Continue.
            for (float t = 0; t < seconds; t += 0.5f)
            {
                Game.Do("wait 0.5");
                if (Game.Named("PreEndInGamePanel") != null) Game.Do("click Continue");
            }
        }

        [Fact]
        public void GhostsChaseJoinThePackAndFreezeWhilePaused()
        {
            Game.Start(bones: 2000);
            // 13 revives keep the 11 s run going through repeated crashes.
            Buy("REVIVE", 13);
            Game.Do("click Play", "wait 0.2", "click Tutorial");
            RunWithRevives(11);
            var cone = Object.FindObjectOfType<GhostsCone>();
            // Pack members are the ghosts parented to the cone.
            var pack = Object.FindObjectsOfType<Ghost>().Where(g => g.transform.parent == cone.transform).ToList();
            Assert.NotEmpty(pack);
            Assert.Contains(Ghost.firstBusted, pack);
            // The first ghost caught has reached the cone, within 0.2 units.
            Assert.True(Vector3.Distance(Ghost.firstBusted.transform.position, cone.transform.position) < 0.2f);
            // A ghost still guarding, far ahead, walks the way it faces.
            Ghost guard = Object.FindObjectsOfType<Ghost>().First(g => g.transform.position.z > Player.position.z + 25);
            Vector3 at = guard.transform.position;
            Engine.Frame();
            // A direction dot product above 0.999 means the guard's one-frame move lies along its
            // facing.
            Assert.True(Vector3.Dot((guard.transform.position - at).normalized, guard.transform.forward) > 0.999f);

            if (Game.Named("PreEndInGamePanel") != null) Game.Do("click Continue");
            Game.Do("key Escape");
            // Escape pauses the run and stops the clock. For one second after that, every ghost
            // keeps its position.
            Assert.Equal(0f, Time.timeScale);
            var ghosts = Object.FindObjectsOfType<Ghost>().ToDictionary(g => g, g => g.transform.position);
            Game.Do("wait 1");
            Assert.All(ghosts, g => Assert.Equal(g.Value, g.Key.transform.position));
        }

        [Fact]
        public void TheLampDrainsFlickersGoesOutAndSpaceRefillsIt()
        {
            Game.ToRun();
            var lamp = Object.FindObjectOfType<FlashLight>();
            Light sun = Object.FindObjectOfType<DirectionalLigntIntensity>().GetComponent<Light>();
            float bright = sun.intensity;
            Game.Do("wait 5");
            // After 5 s the battery bar is about half full.
            Assert.InRange(lamp.fill.fillAmount, 0.45f, 0.55f);
            bool flickered = false;
            for (int i = 0; i < 30; i++)
            {
                Game.Do("wait 0.1");
                // Over the next three seconds the bar must be hidden at least once, and the sun
                // must end dimmer than at the start.
                flickered |= !lamp.fill.enabled;
            }
            Assert.True(flickered);
            Assert.True(sun.intensity < bright);
            Game.Do("wait 2");
            // Two seconds later the lamp is out, and the ambient light still changes during the
            // following 0.6 s.
            Assert.Equal(0, lamp.light.intensity);
            Color dark = RenderSettings.ambientLight;
            Game.Do("wait 0.6");
            Assert.NotEqual(dark, RenderSettings.ambientLight);
            Game.Do("key Space");
            // Space refills the bar past 0.9 and puts the sun back to its first intensity, to
            // three decimal places.
            Assert.True(lamp.fill.fillAmount > 0.9f);
            Assert.Equal(bright, sun.intensity, 3);
        }

        [Fact]
        public void SwipeDownUsesTheChargedAbilityThenItRecharges()
        {
            Game.Start(bones: 1300);
            // 1300 bones buy the SLOWMO husky and one revive.
            Game.Do("click Shop", "click SLOWMO", "click Buy", "key Escape");
            Buy("REVIVE", 1);
            Game.Do("click Play", "wait 0.2", "click Tutorial", "swipe down");
            // At the start the bar is not charged, so a swipe down leaves the clock at 1.
            Assert.Equal(1f, Time.timeScale);
            Game.Do("wait 31");
            var ability = Object.FindObjectOfType<SpecialAbility>();
            Assert.Equal(1f, ability.Fill.fillAmount);
            if (Game.Named("PreEndInGamePanel") != null) Game.Do("click Continue");
            Game.Do("swipe down");
            // The charged swipe slows time to 0.7 and empties the bar. A second swipe finds it
            // still empty.
            Assert.Equal(0.7f, Time.timeScale);
            Assert.True(ability.Fill.fillAmount < 0.05f);
            Game.Do("swipe down");
            Assert.True(ability.Fill.fillAmount < 0.05f);
        }

        [Fact]
        public void Phone_AHeldFingerSteersAndASwipeDownUsesTheAbility()
        {
            Game.Start(bones: 1300);
            Game.Do("click Shop", "click SLOWMO", "click Buy", "key Escape");
            Buy("REVIVE", 1);
            // The mobile flag is set before Play, so the run scene has no ClickControls and a held
            // finger steers.
            Application.isMobilePlatform = true;
            Game.Do("click Play", "wait 0.2", "click Tutorial", "touch left 0.5");
            Assert.Null(Object.FindObjectOfType<ClickControls>());
            Assert.InRange(Heading, -35.1f, -1f);
            Game.Do("wait 31");
            if (Game.Named("PreEndInGamePanel") != null) Game.Do("click Continue");
            Game.Do("swipe down");
            Assert.Equal(0.7f, Time.timeScale);
        }

        [Fact]
        public void HeadstartFliesImmortalThenBlinks()
        {
            Game.Start(bones: 1000);
            Buy("HEADSTART", 2);
            Game.Do("click Play", "wait 0.1");
            // The HeadStart button shows the two owned.
            Assert.Equal("2", Game.Text("HeadStart/Label"));
            Game.Do("click Tutorial", "click HeadStart", "wait 2");
            Assert.Equal(1, PlayerDataController.Instance.Additions["HEADSTART"].Count);
            // Using one leaves one owned, and after 2 s of flight the distance passes 60.
            Assert.True(PlayerScore.ThisPlayerScore.Distance > 60);
            Game.Do("wait 2.1");
            var renderers = Player.GetComponentsInChildren<Renderer>();
            bool blinked = false;
            // Renderers switched off during this second show the blink after the flight, and there
            // is no crash panel.
            for (int i = 0; i < 10; i++)
            {
                Game.Do("wait 0.1");
                blinked |= renderers.Any(r => !r.enabled);
            }
            Assert.True(blinked);
            Assert.Null(Game.Named("PreEndInGamePanel"));

            Game.Do("wait 20", "click NoThanks", "click Restart", "wait 0.1");
            // After the crash and restart the button is offered again but hides itself within 3.5
            // s. The count staying at 1 shows it was not used.
            Assert.NotNull(Game.Named("HeadStart"));
            Game.Do("wait 3.5");
            Assert.Null(Game.Named("HeadStart"));
            Assert.Equal(1, PlayerDataController.Instance.Additions["HEADSTART"].Count);
        }

        [Fact]
        public void PauseStopsTheRunAndResumeCountsDown()
        {
            Game.ToRun();
            Game.Do("key Escape");
            Assert.Equal(0f, Time.timeScale);
            string hint = Game.Text("Hint");
            // The pause hint must be fully upper case, and the normal run audio muted.
            Assert.Equal(hint.ToUpperInvariant(), hint);
            Assert.True(PlayerScore.ThisPlayerScore.RunAudioManager.NormalSource.mute);
            float distance = PlayerScore.ThisPlayerScore.Distance;
            // An app pause while paused must not advance the distance.
            Game.Do("pause", "wait 1");
            Assert.Equal(distance, PlayerScore.ThisPlayerScore.Distance);
            Game.Do("key Return", "wait 0.1");
            // Return starts a countdown from "5", which is gone within 0.6 s with the clock back
            // at 1.
            Assert.Equal("5", Game.Text("CountDown"));
            Game.Do("wait 0.6");
            Assert.Equal(1f, Time.timeScale);
            Assert.Null(Game.Named("CountDown"));

            // Leaving the app and coming back counts down once.
            Game.Do("pause");
            Assert.Equal(0f, Time.timeScale);
            Game.Do("resume");
            float from = Time.unscaledTime;
            var shown = new System.Collections.Generic.List<string>();
            // Steps one frame at a time, recording each new countdown text, until it disappears or
            // two seconds of real time pass.
            for (GameObject c; (c = Game.Named("CountDown")) != null && Time.unscaledTime - from < 2; Engine.Frame())
                if (shown.LastOrDefault() != Game.Text("CountDown")) shown.Add(Game.Text("CountDown"));
            Assert.Equal(new[] { "5", "4", "3", "2", "1" }, shown);
            // Five numbers in 0.45 to 0.7 s means roughly 0.1 s each.
            Assert.InRange(Time.unscaledTime - from, 0.45f, 0.7f);
            Assert.Equal(1f, Time.timeScale);
            Assert.False(PlayerScore.ThisPlayerScore.RunAudioManager.NormalSource.mute);
            // A resume with no pause before it must start no countdown.
            Game.Do("resume");
            Assert.Null(Game.Named("CountDown"));
        }

        [Fact]
        public void ACrashOffersAReviveOrEndsTheRun()
        {
            Game.Start(bones: 200);
            Buy("REVIVE", 1);
            Game.Do("click Play", "wait 0.2", "click Tutorial", "wait 10");
            // Ten seconds into the run a crash has happened and Continue offers the revive.
            Assert.Contains("[Continue] REVIVE", Game.Screen());
            float distance = PlayerScore.ThisPlayerScore.Distance;
            Game.Do("click Continue", "wait 1");
            // Continuing uses the only revive, leaving 0, and the run goes on past the crash
            // distance.
            Assert.Equal(0, PlayerDataController.Instance.CountOfRecoveries);
            Assert.NotNull(Game.Named("MainInGamePanel"));
            Assert.True(PlayerScore.ThisPlayerScore.Distance > distance);
            Game.Do("wait 15");
            // At the next crash Continue can't be pressed, so NoThanks ends the run.
            Assert.Contains("[Continue] REVIVE (can't press)", Game.Screen());
            Game.Do("click Continue", "click NoThanks");
            Assert.Contains("GAME OVER", Game.Screen());
        }

        [Fact]
        public void EndScreenCreditsTheRunAndPaysTheExtrasOnce()
        {
            Game.Start(bones: 100);
            // Buying DOUBLE BONES takes 100 to 80, as the balance checks below rely on.
            Buy("DOUBLE BONES", 1);
            // Logged in from the options, with a best the service already holds.
            Game.Do("click Options", "click Facebook", "key Escape");
            FBManager.Instance.PostScore(42);
            Game.Do("click Play", "wait 0.2", "click Tutorial");
            InTheWay(p => p.Bone, "Bone");
            // Two bones, 1.5 and 2.5 units ahead, ensure at least two are collected.
            InTheWay(p => p.Bone, "Bone", 2.5f);
            Game.Do("wait 15", "click NoThanks", "wait 0.1");
            int run = PlayerScore.ThisPlayerScore.Bones;
            Assert.True(run >= 2);
            // The panel shows twice the run's bones, the bank gets the same, and the doubler is
            // used up.
            Assert.Equal((2 * run).ToString(), Game.Text("EndInGamePanel/Bones"));
            Assert.Equal(80 + 2 * run, PlayerDataController.Instance.Bones);
            Assert.Equal(0, PlayerDataController.Instance.Additions["DOUBLE BONES"].Count);
            int best = (int)PlayerScore.ThisPlayerScore.Distance;
            // The local best becomes this run's distance.
            Assert.Equal(best, PlayerPrefs.GetInt("TopDistance"));
            Assert.Equal(best + " m", Game.Text("TopDistance"));

            // Watching the ad twice pays the run's bones once more, making 4 times in all.
            Game.Do("click WatchAd", "click WatchAd");
            Assert.Equal(80 + 4 * run, PlayerDataController.Instance.Bones);
            // Share events and app pauses without clicking Share pay nothing.
            Game.Do("share", "pause", "resume");
            Assert.Equal(80 + 4 * run, PlayerDataController.Instance.Bones);
            Game.Do("click Share", "share", "pause", "resume", "click Share", "share", "pause", "resume");
            // Two clicked shares add 500 in total.
            Assert.Equal(580 + 4 * run, PlayerDataController.Instance.Bones);

            Game.Do("click FacebookLogin", "wait 0.1");
            Transform rows = Object.FindObjectOfType<EndInGamePanel>().bestSaviorsParent;
            Assert.NotNull(rows.GetChild(0).GetComponent<PlayerScoreRecord>());
            Assert.StartsWith("RankInvitation", rows.GetChild(rows.childCount - 1).name);
            Game.Do("click INVITE FRIENDS", "click INVITE FRIENDS");
            // After the login shows a score row first and an invitation row last, two invite
            // clicks add 500 in total.
            Assert.Equal(1080 + 4 * run, PlayerDataController.Instance.Bones);

            Game.Do("click BonesStore");
            Assert.NotNull(Game.Named("BonesMenuPanel"));
            // About replaces the bones store, two Escapes close About, and a third returns to the
            // Menu scene.
            Game.Do("click Close", "click About");
            Assert.Null(Game.Named("BonesMenuPanel"));
            Game.Do("key Escape", "key Escape");
            Assert.Null(Game.Named("AboutMenuPanel"));
            Game.Do("key Escape", "wait 0.2");
            Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void ScoreManagerKeepsTheHigherBestInTheCloudAndLocally()
        {
            Game.Start();
            Game.Do("click Options", "click Facebook");
            // The local best of 100 is set after login.
            PlayerPrefs.SetInt("TopDistance", 100);
            var root = Firebase.Database.FirebaseDatabase.DefaultInstance.RootReference;
            // The replies are handled on the main thread, in the next frame.
            ScoreManager.Instance.DownloadScore();
            Game.Do("wait 0.1");
            // The cloud must then hold "100".
            Assert.Equal("100", Stored(root));

            root.Child("scores").Child(FBManager.FBID).SetValueAsync(250);
            ScoreManager.Instance.DownloadScore();
            Game.Do("wait 0.1");
            // Once the cloud holds 250, the next download raises the local best to 250.
            Assert.Equal(250, PlayerPrefs.GetInt("TopDistance"));
        }

        static string Stored(Firebase.Database.DatabaseReference root)
        {
            // Result blocks until the read completes; a path with no value gives null.
            var snapshot = root.Child("scores").Child(FBManager.FBID).GetValueAsync().Result;
            return snapshot.Exists ? snapshot.GetValue(false).ToString() : null;
        }

        [Fact]
        public void TheTargetShowsTheLargerOfTheRunAndTheBest()
        {
            Game.Start();
            PlayerPrefs.SetInt("TopDistance", 500);
            Game.Do("click Play", "wait 0.2", "click Tutorial", "wait 1");
            // Before the run has gone 500 m, the target shows the stored best of 500.
            Assert.Equal("500 m", Game.Text("FacebookTarget/Distance"));
            PlayerPrefs.SetInt("TopDistance", 0);
            Game.Do("click Pause", "click Menu", "wait 0.2", "click Play", "wait 2");
            // With the best reset to 0, the target shows the run's own distance, to zero decimals.
            Assert.Equal(PlayerScore.ThisPlayerScore.Distance.ToString("F0") + " m", Game.Text("FacebookTarget/Distance"));
        }

        [Fact]
        public void TheSceneLives()
        {
            Game.ToRun();
            Transform cam = Camera.main.transform;
            // The husky's lead over the camera along z must stay the same, to two decimal places,
            // after 11 s.
            float behind = Player.position.z - cam.position.z;
            var body = Object.FindObjectsOfType<Breathing>().First().transform;
            Vector3 scale = body.localScale, hover = body.parent.localPosition;
            Transform cloud = Game.Named("Cloud0").transform;
            Vector3 drift = cloud.localPosition;
            Game.Do("wait 11");
            Assert.NotEmpty(Game.Named("Lightning").GetComponent<Animator>().Triggers);
            // The breathing body changes scale, its parent hovers, and the cloud drifts.
            Assert.NotEqual(scale, body.localScale);
            Assert.NotEqual(hover, body.parent.localPosition);
            Assert.NotEqual(drift, cloud.localPosition);
            Assert.Equal(behind, Player.position.z - cam.position.z, 2);
            Assert.Equal(LightShadows.None, Object.FindObjectOfType<DirectionalLigntIntensity>().GetComponent<Light>().shadows);
            // No object named Snow in winter, or Rain otherwise, may be found.
            Assert.Null(Game.Named(PathGenerator.IsWinter ? "Snow" : "Rain"));
        }
    }
}
