/*
 * Plays the game's start and menu through the host, the way a player would. Each test begins with
 * Game.Start or Game.Fresh, which reset the engine and the game's static state. It then sends
 * typed commands through Game.Do ("click Name", "key Escape", "swipe left", "wait seconds") and
 * checks scene objects, PlayerDataController, GoalManager, PlayerPrefs and the host's text screen.
 * Tests of saving pass a temporary prefs path to Game.Start, then call Game.Restart, which quits
 * and starts again from the file the first run wrote. Some steps call a button's onClick or a data
 * method directly to set up state that would take many clicks.
 */
using System.Linq;
using Assets;
using Assets.Scripts.Controllers;
using TELSALIA;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The start and the menu, each played through the host's scenes as a player would.
    /// </summary>
    public class MenuTests
    {
        static MusicPlayer Music { get { return SceneSingleton<MusicPlayer>.Instance; } }

        [Fact]
        public void LoadingShowsAnUpperCaseHintAndLoadsTheMenuThatTakesAClickAtOnce()
        {
            // Game.Start is not used here because it also waits 0.5 s, which would run past the
            // Loading scene; Fresh plus a bare host start leaves the test on that scene's first
            // state.
            Game.Fresh();
            Host.Program.Start(7, null);
            // The hint is read before any frame has run, so it must already be set when loading
            // starts.
            string hint = Game.Text("Hint");
            Assert.NotEmpty(hint);
            Assert.Equal(hint.ToUpperInvariant(), hint);
            Game.Do("wait 0.05");
            Assert.Equal("Loading", SceneManager.GetActiveScene().name);
            // On the frame the Menu appears, a click at once reaches it after its Starts.
            while (SceneManager.GetActiveScene().name != "Menu") Engine.Frame();
            Game.Do("click Shop");
            Assert.Equal(MenuPanelType.ShopMenuPanel, Object.FindObjectOfType<MenuPanelManager>().Current);
        }

        [Fact]
        public void MenuStartRestoresSavedAdditionsAndRegistersOnce()
        {
            string prefs = Game.TempPrefs();
            Game.Start(bones: 1000, prefs: prefs);
            // Goes menu, run, pause, back to menu, so the Menu scene's start runs a second time;
            // the counts below would be higher if that second start registered its items again.
            Game.Do("click BonesButton", "wait 0.2", "click Buy", "key Escape", "click Play", "click Pause", "click Menu", "wait 0.5");
            var data = PlayerDataController.Instance;
            Assert.Equal(6, data.Huskies.Count);
            Assert.Equal(11, data.Scarves.Count);
            Assert.Equal(2, data.Upgrades.Count);
            Assert.Equal(3, data.Additions.Count);
            Assert.Equal(10, GoalManager.Instance.Goals.Count);

            // Bought just before quitting in the menu.
            Game.Do("click BonesButton", "click HEADSTART");
            // Restart quits and starts on the same prefs file. HEADSTART was bought right before
            // the quit, so the checks show that a purchase is saved at once and not only on
            // leaving the menu. The two purchases together cost 600 of the 1000 bones, leaving
            // 400.
            Game.Restart(prefs);
            Game.Do("wait 0.5");
            Assert.Equal(1, PlayerDataController.Instance.Additions["HEADSTART"].Count);
            Assert.Equal(400, PlayerDataController.Instance.Bones);
            Assert.Equal(1, PlayerDataController.Instance.Upgrades["HEADLAMP"].CurrentLevel);
        }

        [Fact]
        public void ButtonsAndEscapeNavigateThePanels()
        {
            Game.Start();
            var manager = Object.FindObjectOfType<MenuPanelManager>();
            Game.Do("click Shop");
            Assert.Equal(MenuPanelType.ShopMenuPanel, manager.Current);
            // The bones button shows its Stable sprite while the shop is open and its Color sprite
            // on the main panel, as checked further down.
            Assert.Equal("Art/BonesButtonStable", manager.BonesButtonImage.sprite.name);
            Game.Do("click BonesButton");
            Assert.Equal(MenuPanelType.BonesMenuPanel, manager.Current);
            // Escape goes back one level, from Bones to Shop, not all the way to the main panel.
            Game.Do("key Escape");
            Assert.Equal(MenuPanelType.ShopMenuPanel, manager.Current);
            Game.Do("click Back");
            Assert.Equal(MenuPanelType.MainMenuPanel, manager.Current);
            Assert.Equal("Art/BonesButtonColor", manager.BonesButtonImage.sprite.name);
            // Return on the main panel changes nothing, and the main panel shows no Back button.
            Game.Do("key Return");
            Assert.Equal(MenuPanelType.MainMenuPanel, manager.Current);
            Assert.DoesNotContain("[Back]", Game.Screen());
            Game.Do("click Play");
            Assert.Equal("game2", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void WalletShowsTheBonesThenAnimatesAndSavesEachChange()
        {
            Game.Start(bones: 1000);
            Game.Do("wait 0.5");
            Assert.Equal("1000", Game.Text("OldBones"));
            // NewBones is empty until a change happens.
            Assert.Equal("", Game.Text("NewBones"));
            Game.Do("click BonesButton", "wait 0.2");
            Object.FindObjectsOfType<AdditionItem>().First(a => a.Addition.Name == "REVIVE").button.onClick.Invoke();
            // REVIVE costs 150. The change is shown in red, OldBones keeps 1000 while it animates,
            // and the bank sound plays.
            Assert.Equal("<color=red>-150</color>", Game.Text("NewBones"));
            Assert.Equal("1000", Game.Text("OldBones"));
            Assert.Contains(Game.Named("BonesDisplayer").GetComponent<BonesDisplayer>().bank, Music.SfxPlayer.Played);
            // The prefs already hold 1000 - 150 = 850 before the 2.5 s animation ends, so the
            // purchase is saved at once.
            Assert.Equal(850, PlayerPrefs.GetInt("Bones"));
            Game.Do("wait 2.5");
            Assert.Equal("850", Game.Text("OldBones"));
            Assert.Equal("", Game.Text("NewBones"));
        }

        [Fact]
        public void MusicLoopsAfterItsIntroAndTheSettingsSilenceIt()
        {
            // 1001 bones rather than 1000, because a purchase needs more bones than the price (see
            // the shop test): SLOWMO costs 1000 and is bought further down.
            Game.Start(bones: 1001);
            AudioSource music = Music.GetComponent<AudioSource>();
            Assert.Equal(Music._introClip, music.clip);
            // After 9 s the intro has ended and the second clip has replaced it, looping.
            Game.Do("wait 9");
            Assert.Equal(Music._secondClip, music.clip);
            Assert.True(music.loop && music.isPlaying);

            Game.Do("click Options", "click Music");
            Assert.True(music.mute);
            // Turns Sound off; it was on by default.
            Game.Do("click Sound");
            int played = Music.SfxPlayer.Played.Count;
            AudioSource clicks = Object.FindObjectOfType<ButtonClickPlayer>().GetComponent<AudioSource>();
            int clicked = clicks.Played.Count;
            // Buying a husky plays its sound (SoundInvoker) with Sounds on.
            Game.Do("click Back", "click Shop", "click SLOWMO", "click Buy");
            Assert.True(PlayerDataController.Instance.Huskies[1].IsUnlocked);
            // With Sound off, neither the effects player nor the button click source plays
            // anything while the husky is bought.
            Assert.Equal(played, Music.SfxPlayer.Played.Count);
            Assert.Equal(clicked, clicks.Played.Count);

            // Turns Sound back on, then leaves the menu for a run and comes back, so the checks
            // below run against a Menu scene built a second time.
            Game.Do("key Escape", "click Options", "click Sound", "key Escape", "click Play", "wait 0.2", "click Tutorial",
                "click Pause", "click Menu", "wait 0.5");
            played = Music.SfxPlayer.Played.Count;
            Game.Do("click Shop");
            // One click in the rebuilt menu plays exactly one effect, the button click, and the
            // click source is not muted.
            Assert.Equal(Music.buttonClick, Music.SfxPlayer.Played.Skip(played).Single());
            Assert.False(clicks.mute);
        }

        [Fact]
        public void TogglesShowTheirStateAndPersist()
        {
            string prefs = Game.TempPrefs();
            Game.Start(prefs: prefs);
            var log = new System.Collections.Generic.List<string>();
            // Fresh sends debug output nowhere, so it is captured here to see the vibration
            // message.
            Debug.Output = log.Add;
            Game.Do("click Options", "wait 0.1");
            // The defaults: all on but the social logins and the graphics (Low).
            foreach (string on in new[] { "SOUND", "MUSIC", "VIBRATION", "SCREEN" }) Assert.Contains(on + " (on)", Game.Screen());
            foreach (string off in new[] { "FACEBOOK", "GOOGLE PLAY", "GRAPHICS" }) Assert.Contains(off + " (off)", Game.Screen());
            // Each click flips one setting: Vibration, Screen, Sound and Music all turn off.
            Game.Do("click Vibration", "click Screen", "click Sound", "click Music");
            Assert.Contains("(off)", Game.Screen().Split('\n').First(l => l.StartsWith("[Vibration]")));
            // Vibration and Sound go back on. Turning Vibration on logs a 100 ms vibration, and
            // turning Sound on plays the settings' own clip as the last effect.
            Game.Do("click Vibration", "click Sound");
            Assert.Contains("Vibrate 100 ms", log);
            Assert.Equal(Music.SfxPlayer.Played.Last(), Object.FindObjectOfType<SoundSettings>().audioClipToPlay);

            // After four and two clicks, Sound and Vibration were toggled twice (on) and Music and
            // Screen once (off). The restart shows those values loaded from the file.
            Game.Restart(prefs);
            Game.Do("click Options", "wait 0.1");
            string screen = Game.Screen();
            Assert.Contains("[Sound] SOUND (on)", screen);
            Assert.Contains("[Music] MUSIC (off)", screen);
            Assert.Contains("[Vibration] VIBRATION (on)", screen);
            Assert.Contains("[Screen] SCREEN (off)", screen);
        }

        [Fact]
        public void GraphicsSwitchesQualityFlashesTheNoticeAndPersists()
        {
            string prefs = Game.TempPrefs();
            Game.Start(prefs: prefs);
            // Graphics starts off (Low). Options needs 1.1 s before the button responds; one click
            // raises the quality level to 1 and shows no notice.
            Game.Do("click Options", "wait 1.1", "click Graphics");
            Assert.Equal(1, QualitySettings.GetQualityLevel());
            Assert.Null(Game.Named("Notice"));
            Assert.Contains("[Graphics] GRAPHICS (on) (can't press)", Game.Screen());
            // A second click at once is ignored while the button cannot be pressed, so the level
            // stays 1.
            Game.Do("click Graphics");
            Assert.Equal(1, QualitySettings.GetQualityLevel());
            // After 1.1 s the button responds again: the level drops to 0 and the notice appears.
            Game.Do("wait 1.1", "click Graphics");
            Assert.Equal(0, QualitySettings.GetQualityLevel());
            Assert.NotNull(Game.Named("Notice"));
            // A third accepted click brings the level back to 1, so the setting saved before the
            // restart is High.
            Game.Do("wait 1.1", "click Graphics");

            Game.Restart(prefs);
            Assert.Equal(GraphicsSettingsEnum.High, GeneralDataController.Instance.SettingsEnum);
            Game.Do("click Play", "wait 0.5");
            // With High graphics a run uses soft shadows, has no ShadowReceiver and shows weather,
            // either rain or snow.
            Assert.Equal(LightShadows.Soft, Object.FindObjectOfType<DirectionalLigntIntensity>().GetComponent<Light>().shadows);
            Assert.Null(Object.FindObjectOfType<ShadowReceiver>());
            Assert.NotNull(Game.Named("Rain") ?? Game.Named("Snow"));
        }

        [Fact]
        public void FacebookLogsInAndOutAndGooglePlayStaysOut()
        {
            Game.Start();
            Game.Do("click Options", "wait 0.1", "click Facebook");
            Assert.True(FBManager.Instance.IsLoggedIn);
            Assert.Contains("[Facebook] FACEBOOK (on)", Game.Screen());
            Game.Do("click Facebook");
            Assert.False(FBManager.Instance.IsLoggedIn);
            Assert.Contains("[Facebook] FACEBOOK (off)", Game.Screen());
            // The Google Play toggle stays off after a click.
            Game.Do("click GooglePlay");
            Assert.Contains("[GooglePlay] GOOGLE PLAY (off)", Game.Screen());
        }

        [Fact]
        public void ShopBuysAHuskyWithMoreBonesThanItsPrice()
        {
            Game.Start(bones: 1000);
            Game.Do("click Shop", "click SLOWMO");
            var huskies = Object.FindObjectOfType<HuskiesPanel>();
            var changer = Object.FindObjectOfType<HuskyChanger>();
            // The price shows 1000 and the locked husky is drawn with the black texture.
            Assert.Equal("1000", huskies.PriceText.text);
            Assert.Equal(changer.blackTexture, changer.renderer.sharedMaterials[0].mainTexture);
            // With exactly 1000 bones the 1000 purchase is refused: bones must be more than the
            // price.
            Game.Do("click Buy");
            Assert.False(PlayerDataController.Instance.Huskies[1].IsUnlocked);
            Assert.Equal(1000, PlayerDataController.Instance.Bones);

            // 1001 bones buy it, leaving 1. The husky then becomes current, takes its real texture
            // and shows its ability, goal 6 counts one, and the first husky stays unlocked.
            PlayerDataController.Instance.AddBones(1);
            Game.Do("click Buy");
            Assert.True(PlayerDataController.Instance.Huskies[1].IsUnlocked);
            Assert.Equal(1, PlayerDataController.Instance.Bones);
            Assert.Equal("ABLE TO SLOW DOWN TIME", huskies.AbilityDescription.text);
            Assert.Equal(PlayerDataController.Instance.Huskies[1].Texture, changer.renderer.sharedMaterials[0].mainTexture);
            Assert.Equal(1, GoalManager.Instance.Goals[6].GetDone());
            Assert.Equal("SlowMo", PlayerDataController.Instance.GetCurrentHusky().Name);
            Assert.True(PlayerDataController.Instance.Huskies[0].IsUnlocked);
        }

        [Fact]
        public void ScarvesListTheUnlockedOnesAndDressTheHusky()
        {
            Game.Start();
            Game.Do("click Shop");
            // Only the default scarf is listed at first.
            Assert.Single(Object.FindObjectsOfType<ScarfItem>());
            PlayerDataController.Instance.UnlockScarf("Green");
            PlayerDataController.Instance.UnlockScarf("Blue");
            // The list is built when the shop opens, so the two newly unlocked scarves show only
            // after leaving and reopening it, making three items.
            Game.Do("click Back", "click Shop", "click BLUE");
            Assert.Equal(3, Object.FindObjectsOfType<ScarfItem>().Length);
            Assert.Equal("Blue", PlayerDataController.Instance.GetCurrentScarf().Name);
            var changer = Object.FindObjectOfType<HuskyChanger>();
            Assert.Equal(PlayerDataController.Instance.GetCurrentScarf().Texture, changer.renderer.sharedMaterials[1].mainTexture);
        }

        [Fact]
        public void TabsAndSwipesSwitchTheShopTab()
        {
            Game.Start();
            // The 0.6 s waits let each slide finish. The scarves panel sits at x 0 when its tab is
            // shown and at 1080 when the huskies tab is, checked to one decimal place.
            Game.Do("click Shop", "click ScarvesTab", "wait 0.6");
            var scarves = Game.Named("ScarvesPanel").GetComponent<RectTransform>();
            Assert.Equal(0, scarves.anchoredPosition.x, 1);
            // Swiping right from the scarves tab goes to the huskies tab; swiping left comes back.
            // A left swipe from the huskies tab also shows scarves.
            Game.Do("swipe right", "wait 0.6");
            Assert.Equal(1080, scarves.anchoredPosition.x, 1);
            Game.Do("swipe left", "wait 0.6");
            Assert.Equal(0, scarves.anchoredPosition.x, 1);
            Game.Do("click HuskiesTab", "wait 0.6");
            Assert.Equal(1080, scarves.anchoredPosition.x, 1);
            Game.Do("swipe left", "wait 0.6");
            Assert.Equal(0, scarves.anchoredPosition.x, 1);
        }

        [Fact]
        public void UpgradesLevelUpToTheCapAndAbilityReloadWaitsForAHusky()
        {
            string prefs = Game.TempPrefs();
            Game.Start(bones: 15000, prefs: prefs);
            Game.Do("click BonesButton");
            // The ability reload upgrade shows this note while no special husky is owned.
            Assert.Contains("OWN A SPECIAL HUSKY TO UNLOCK", Game.Screen());
            var lamp = Object.FindObjectsOfType<UpgradeItem>().First(u => u.Upgrade.Name == "HEADLAMP");
            // Five presses with 15000 bones: the level stops at the cap of 4, the fifth press
            // charges nothing, and the four levels cost 14500 in total.
            for (int i = 0; i < 5; i++) lamp.button.onClick.Invoke();
            Assert.Equal(4, lamp.Upgrade.CurrentLevel);
            Assert.Equal("MAX LVL", lamp.price.text);
            Assert.Equal(15000 - 14500, PlayerDataController.Instance.Bones);

            Game.Do("click Back", "click Shop", "click SLOWMO");
            // 500 + 1000 = 1500 bones, more than the 1000 price, so the buy succeeds and the note
            // goes away.
            PlayerDataController.Instance.AddBones(1000);
            Game.Do("click Buy", "click Back", "click BonesButton");
            Assert.DoesNotContain("OWN A SPECIAL HUSKY TO UNLOCK", Game.Screen());

            Game.Restart(prefs);
            Game.Do("wait 0.5");
            Assert.Equal(4, PlayerDataController.Instance.Upgrades["HEADLAMP"].CurrentLevel);
        }

        [Fact]
        public void AdditionsAddOneEachAndCountTowardsGoalSeven()
        {
            // 170 bones. DOUBLE BONES leaves 150, so it costs 20. REVIVE costs 150, and with
            // exactly 150 both presses are refused, since bones must be more than the price.
            Game.Start(bones: 170);
            Game.Do("click BonesButton");
            var items = Object.FindObjectsOfType<AdditionItem>().ToDictionary(a => a.Addition.Name);
            items["DOUBLE BONES"].button.onClick.Invoke();
            items["REVIVE"].button.onClick.Invoke();
            items["REVIVE"].button.onClick.Invoke();
            Assert.Equal("1", items["DOUBLE BONES"].count.text);
            Assert.Equal("0", items["REVIVE"].count.text);
            Assert.Equal(150, PlayerDataController.Instance.Bones);
            // Buying one addition is enough to complete goal 7.
            Assert.True(GoalManager.Instance.Goals[7].isUnlocked);
        }

        [Fact]
        public void AboutOpensTheLinkAndTheMail()
        {
            Game.Start();
            Game.Do("click About", "click Web", "click Mail");
            Assert.Equal("https://example.org/husky", Application.OpenedUrls[0]);
            Assert.Equal("mailto:team@example.org?subject=Question%20For%20Husky%20Team", Application.OpenedUrls[1]);
        }

        [Fact]
        public void MyHuskySwitchesCameraTurnsOnSwipeAndRaisesTaps()
        {
            Game.Start();
            var panel = Resources.FindObjectsOfTypeAll<Assets.Scripts.MyHuskyMenuPanel>().First();
            bool clicked = false;
            Object.FindObjectOfType<HuskyMenuTap>().HuskyClicked += () => clicked = true;
            // MyHusky swaps to the panel's own camera. A left swipe turns the husky to 180 degrees
            // of yaw within 1.2 s, a click on it raises HuskyClicked, and Back restores the
            // default camera.
            Game.Do("click MyHusky");
            Assert.True(panel.myHuskyCamera.enabled && !panel.defaultCamera.enabled);
            Game.Do("swipe left", "wait 1.2");
            Assert.Equal(180, Game.Named("Husky").transform.eulerAngles.y, 1);
            Game.Do("click Husky");
            Assert.True(clicked);
            Game.Do("click Back");
            Assert.True(!panel.myHuskyCamera.enabled && panel.defaultCamera.enabled);
        }

        [Fact]
        public void RankingKeepsTheHigherBestAndPaysTheInvitationOnce()
        {
            Game.Start();
            // The best distance is set straight in the prefs, and the ranking reads it from there.
            PlayerPrefs.SetInt("TopDistance", 321);
            Game.Do("click Ranking");
            Assert.Equal("321 m", Game.Text("PersonalRecord"));
            // After logging in, the player's own row is listed as YOU with the saved distance.
            Game.Do("click FacebookLogin", "click Back", "click Ranking");
            Assert.Contains("Name: YOU", Game.Screen());
            Assert.Contains("Distance: 321 m", Game.Screen());
            // The first place's frame is gold (252, 221, 91 of 255).
            Assert.Equal(91 / 255f, Object.FindObjectOfType<BestSavior>().Ramecek.color.b, 3);
            // Two presses of the invitation pay 500 bones only once.
            Game.Do("click INVITE FRIENDS", "click INVITE FRIENDS");
            Assert.Equal(500, PlayerDataController.Instance.Bones);

            // A higher posted score replaces the saved best, and reopening the ranking shows it.
            FBManager.Instance.PostScore(999);
            Game.Do("click Back", "click Ranking");
            Assert.Equal(999, PlayerPrefs.GetInt("TopDistance"));
            Assert.Equal("999 m", Game.Text("PersonalRecord"));

            // Logged in again after a run: the menu's handlers went with its scene.
            Game.Do("click Back", "click Play", "wait 0.2", "click Tutorial", "click Pause", "click Menu", "wait 0.5",
                "click Options", "click Facebook", "click Facebook", "click Back", "click Ranking");
            Assert.True(FBManager.Instance.IsLoggedIn);
            // After a run and a fresh login, exactly one player row and one invitation button
            // exist. Handlers left over from the first menu scene would add duplicates.
            Assert.Single(Object.FindObjectsOfType<PlayerScoreRecord>());
            Assert.Single(Object.FindObjectsOfType<Button>(), b => b.name.StartsWith("RankInvitation"));
        }

        [Fact]
        public void GoalsCarryProgressAndPayTheirRewardsOnce()
        {
            string prefs = Game.TempPrefs();
            Game.Start(prefs: prefs);
            Game.Do("wait 0.5");
            var trees = (Assets.Scripts.Goals.MultiGoal)GoalManager.Instance.Goals[0];
            // Adding 150 hits moves the tree goal to stage 1 with 150 done.
            trees.Add(150);
            Assert.Equal(1, trees.current);
            Assert.Equal(150, trees.GetDone());
            Game.Do("click Goals");
            Assert.Contains("Text: HIT 500 TREES", Game.Screen());
            Assert.Contains("Progress: 12 %", Game.Screen());
            // The stage's reward of 100 bones is paid once, though TAKE is pressed twice.
            Game.Do("click TAKE", "click TAKE");
            Assert.Equal(100, PlayerDataController.Instance.Bones);

            trees.Add(2000);
            // 2000 more hits complete the goal, and goal 9 counts it as one. Another 5000 do not
            // count it again.
            Assert.True(trees.isUnlocked);
            Assert.Equal(1, GoalManager.Instance.Goals[9].GetDone());
            trees.Add(5000);
            Assert.Equal(1, GoalManager.Instance.Goals[9].GetDone());
            // The remaining rewards raise bones from 100 to 800 and unlock the Green scarf;
            // reopening Goals shows the new TAKE buttons.
            Game.Do("click Back", "click Goals", "click TAKE", "click TAKE", "click TAKE");
            Assert.Equal(800, PlayerDataController.Instance.Bones);
            Assert.True(PlayerDataController.Instance.Scarves.First(s => s.Name == "Green").IsUnlocked);

            Game.Restart(prefs);
            Game.Do("wait 0.5");
            // After the restart the tree goal reads "Done!" and goal 9 still counts one, so both
            // are loaded from the file.
            Assert.Equal("Done!", GoalManager.Instance.Goals[0].GetText());
            Assert.Equal(1, GoalManager.Instance.Goals[9].GetDone());
        }

        [Fact]
        public void AchievementSlidesInWithItsMedalAndLeaves()
        {
            Game.Start();
            Game.Do("wait 0.5");
            var displayer = Object.FindObjectOfType<AchievementDisplayer>();
            Sprite icon = GoalManager.Instance.Goals[2].GetIcon(0);
            // Silver picks entry 1 of bron_silv_gold as the medal's background colour.
            displayer.UnlockAchievement(icon, Achievement.Silver);
            var medal = Object.FindObjectOfType<AchievementScript>();
            Game.Do("wait 1");
            Assert.Equal(icon, medal.transform.Find("Icon").GetComponent<Image>().sprite);
            Assert.Equal(displayer.bron_silv_gold[1], medal.transform.Find("Background").GetComponent<Image>().color);
            // After 1 s the medal has slid in to x = 1000 - 1080 / 2 = 460.
            Assert.Equal(1000 - 1080 / 2, medal.transform.localPosition.x, 1);
            Game.Do("wait 5");
            // About 6 s after it appeared, the medal has left and been destroyed.
            Assert.Null(Object.FindObjectOfType<AchievementScript>());
        }
    }
}
