using System.Collections.Generic;
using System.Linq;
using Assets;
using Assets.Scripts;
using Assets.Scripts.Effectors;
using Assets.Scripts.SceneActiveObjects;
using TELSALIA;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CinematicEffects;
using UnityStandardAssets.ImageEffects;
using static Host.Kit;

namespace Host
{
    /// <summary>
    /// The scenes the code loads, built in code under their names: "Loading" (the first), "Menu" and
    /// "game2". Each holds what its scripts look up, with the fields the inspector would set.
    /// </summary>
    public static class Scenes
    {
        public const string First = "Loading";

        public static void Register()
        {
            SceneManager.Register(First, Loading);
            SceneManager.Register("Menu", Menu);
            SceneManager.Register("game2", Game);
        }

        static void Loading()
        {
            GameObject canvas = Ui("Canvas", null);
            PlayVideo video = Add<PlayVideo>(Ui("PlayVideo", canvas.transform));
            video.image = Add<RawImage>(Ui("Video", video.transform));
            video.videoToPlay = new UnityEngine.Video.VideoClip { name = "intro" };
            video.HintText = Label(canvas.transform, "Hint");
        }

        // ---- shared parts ----

        static void Music()
        {
            GameObject go = Go("MusicPlayer");
            AudioSource source = Add<AudioSource>(go);
            MusicPlayer player = Add<MusicPlayer>(go);
            player._introClip = Clip("intro", 8f);
            player._secondClip = Clip("loop", 30f);
            player.buttonClick = Clip("click");
            source.clip = player._introClip;
            GameObject sfx = Go("SfxPlayer", go.transform);
            player.SfxPlayer = Add<AudioSource>(sfx);
            player.SfxPlayer.playOnAwake = false;
        }

        static BonesDisplayer Bones(Transform parent)
        {
            GameObject go = Ui("BonesDisplayer", parent);
            Sound(go, "bone");
            BonesDisplayer displayer = Add<BonesDisplayer>(go);
            displayer.bank = Clip("bank");
            Label(go.transform, "OldBones");
            Label(go.transform, "NewBones");
            return displayer;
        }

        /// <summary>A setting's switch: pressing it changes the setting; its bar shows the state.</summary>
        static T Setting<T>(Transform parent, string name) where T : BarableSettings
        {
            GameObject go = Ui(name, parent);
            Add<Image>(go);
            T s = Add<T>(go);
            Add<Button>(go).onClick.AddPersistentListener(s.ChangeSettings);
            Label(go.transform, "Label", name.ToUpper());
            s.ColorBarImage = Img(go.transform, "Bar");
            s.OnBarSprite = Sprite("BarOn");
            s.OffBarSprite = Sprite("BarOff");
            return s;
        }

        static T Iconic<T>(Transform parent, string name) where T : IconicSettings
        {
            T s = Setting<T>(parent, name);
            s.IconImage = Img(s.transform, "Icon");
            s.OnIconSprite = Sprite(name + "IconOn");
            s.OffIconSprite = Sprite(name + "IconOff");
            return s;
        }

        static T Slide<T>(Transform parent, string name) where T : SlideSettings
        {
            T s = Setting<T>(parent, name);
            s.Handle = Img(s.transform, "Handle").rectTransform;
            s.OnPosition = new Vector3(40, 0);
            s.OffPosition = new Vector3(-40, 0);
            return s;
        }

        static void Settings3(Transform parent, out SoundSettings sound, out MusicSettings music, out VibrationsSettings vibrations)
        {
            sound = Iconic<SoundSettings>(parent, "Sound");
            sound.audioClipToPlay = Clip("soundOn");
            music = Iconic<MusicSettings>(parent, "Music");
            vibrations = Iconic<VibrationsSettings>(parent, "Vibration");
        }

        static GameObject UpgradePrefab()
        {
            GameObject go = Ui("UpgradeItem", null);
            Add<Image>(go);
            UpgradeItem item = Add<UpgradeItem>(go);
            item.button = Btn(go.transform, "Buy", "BUY");
            item.icon = Img(go.transform, "Icon");
            item.name = Label(go.transform, "Name");
            item.price = Label(go.transform, "Price");
            item.BoneForPrice = Img(go.transform, "BoneForPrice");
            item.BottomPanelUnlocked = Ui("Levels", go.transform).GetComponent<RectTransform>();
            for (int i = 0; i < 5; i++) Label(Img(item.BottomPanelUnlocked, "Level" + i).transform, "Value");
            item.BottomPanelLocked = Ui("LevelsLocked", go.transform).GetComponent<RectTransform>();
            item.MainInfoUnlocked = Ui("Info", go.transform).GetComponent<RectTransform>();
            item.MainInfoLocked = Ui("InfoLocked", go.transform).GetComponent<RectTransform>();
            Label(item.MainInfoLocked, "Locked", "OWN A SPECIAL HUSKY TO UNLOCK");
            item.TextColorOld = new Color(0.5f, 0.5f, 0.5f);
            item.TextColorActive = Color.white;
            item.TextColorNext = new Color(1, 0.8f, 0.2f);
            item.NoColor = Color.clear;
            return Engine.MakePrefab(go);
        }

        static GameObject AdditionPrefab()
        {
            GameObject go = Ui("AdditionItem", null);
            Add<Image>(go);
            AdditionItem item = Add<AdditionItem>(go);
            item.icon = Img(go.transform, "Icon");
            item.name = Label(go.transform, "Name");
            item.price = Label(go.transform, "Price");
            item.count = Label(go.transform, "Count");
            item.button = Btn(go.transform, "Buy", "BUY");
            return Engine.MakePrefab(go);
        }

        static BonesMenuPanel BonesStore(Transform parent, bool active)
        {
            GameObject go = Ui("BonesMenuPanel", parent, active);
            BonesMenuPanel panel = Add<BonesMenuPanel>(go);
            Label(go.transform, "Title", "BONES STORE");
            UpgradesPanel upgrades = Add<UpgradesPanel>(Ui("UpgradesPanel", go.transform));
            upgrades.UpgradePrefab = UpgradePrefab();
            upgrades.ContentRef = Ui("Content", upgrades.transform).GetComponent<RectTransform>();
            AdditionsPanel additions = Add<AdditionsPanel>(Ui("AdditionsPanel", go.transform));
            additions.AdditionPrefab = AdditionPrefab();
            additions.ContentRef = Ui("Content", additions.transform).GetComponent<RectTransform>();
            return panel;
        }

        static AboutMenuPanel About(Transform parent, bool active)
        {
            GameObject go = Ui("AboutMenuPanel", parent, active);
            AboutMenuPanel panel = Add<AboutMenuPanel>(go);
            Label(go.transform, "Title", "ABOUT");
            Btn(go.transform, "Web", "WEB", () => panel.OpenURL("https://example.org/husky"));
            Btn(go.transform, "Mail", "MAIL", () => panel.OpenURL("#team@example.org"));
            return panel;
        }

        static PlayerScoreRecord SaviorPrefab()
        {
            GameObject go = Ui("BestSavior", null);
            Add<Image>(go);
            PlayerScoreRecord record = Add<PlayerScoreRecord>(go);
            BestSavior savior = Add<BestSavior>(go);
            savior.ramecky = new List<Color>(GC.Ramecky);
            savior.Poradi = Label(go.transform, "Rank");
            savior.Ramecek = Img(go.transform, "Frame");
            savior.Obrazek = Img(go.transform, "Photo");
            savior.Jmeno = Label(go.transform, "Name");
            savior.Vzdalenost = Label(go.transform, "Distance");
            Engine.MakePrefab(go);
            return record;
        }

        static GameObject InvitationPrefab()
        {
            GameObject go = Ui("RankInvitation", null);
            Add<Image>(go);
            Add<Button>(go);
            Label(go.transform, "Label", "INVITE FRIENDS");
            return Engine.MakePrefab(go);
        }

        // ---- the menu ----

        static void Menu()
        {
            Add<Initializer>(Go("Initializer"));
            Music();
            GameObject clicks = Go("ButtonClickPlayer");
            AudioSource click = Add<AudioSource>(clicks);
            click.playOnAwake = false;
            click.clip = Clip("click");
            Add<ButtonClickPlayer>(clicks);
            Add<FBManager>(Go("FBManager"));
            Add<ScoreManager>(Go("ScoreManager"));

            GameObject cam = Go("Main Camera");
            cam.tag = "MainCamera";
            Camera mainCamera = Add<Camera>(cam);
            Camera huskyCamera = Add<Camera>(Go("MyHuskyCamera"));
            huskyCamera.enabled = false;

            GameObject husky = Go("Husky");
            HuskyChanger changer = Add<HuskyChanger>(husky);
            changer.renderer = Model<SkinnedMeshRenderer>(husky.transform, "Model", 2);
            changer.blackTexture = Resources.Load<Texture>("Art/black");
            Add<SwipeDetection>(husky);
            Add<HuskySwipeRotation>(husky);
            Add<HuskyMenuTap>(husky);

            Transform canvas = Ui("Canvas", null).transform;
            Bones(canvas);
            Button bonesButton = Btn(canvas, "BonesButton", null);

            AchievementDisplayer achievements = Add<AchievementDisplayer>(Ui("AchievementDisplayer", canvas));
            achievements.bron_silv_gold = new[] { new Color(0.8f, 0.5f, 0.2f), new Color(0.75f, 0.75f, 0.75f), new Color(1f, 0.84f, 0f) };
            GameObject medal = Ui("Achievement", null);
            AchievementScript script = Add<AchievementScript>(medal);
            Set(script, "_icon", Img(medal.transform, "Icon"));
            Set(script, "_background", Img(medal.transform, "Background"));
            achievements.AchievementPrefab = Engine.MakePrefab(medal);

            GameObject managerGo = Ui("MenuPanelManager", canvas);
            MenuPanelManager manager = Add<MenuPanelManager>(managerGo);
            manager.BonesButtonImage = bonesButton.image;
            manager.ColorBackgroundBonesButtonSprite = Sprite("BonesButtonColor");
            manager.StableBackgroundBonesButtonSprite = Sprite("BonesButtonStable");
            Transform panels = managerGo.transform;

            // The panels, in MenuPanelType's order.
            MainMenuPanel main = Add<MainMenuPanel>(Ui("MainMenuPanel", panels));
            bonesButton.onClick.AddPersistentListener(() => main.OpenPanel((int)MenuPanelType.BonesMenuPanel));
            Btn(main.transform, "Play", "PLAY", main.Play);
            Btn(main.transform, "Shop", "SHOP", () => main.OpenPanel(1));
            Btn(main.transform, "Options", "OPTIONS", () => main.OpenPanel(2));
            Btn(main.transform, "About", "ABOUT", () => main.OpenPanel(3));
            Btn(main.transform, "MyHusky", "MY HUSKY", () => main.OpenPanel(4));
            Btn(main.transform, "Goals", "GOALS", () => main.OpenPanel(6));
            Btn(main.transform, "Ranking", "RANKING", () => main.OpenPanel(7));

            Shop(panels);
            Options(panels);
            About(panels, false);

            MyHuskyMenuPanel myHusky = Add<MyHuskyMenuPanel>(Ui("MyHuskyMenuPanel", panels, false));
            myHusky.defaultCamera = mainCamera;
            myHusky.myHuskyCamera = huskyCamera;

            BonesStore(panels, false);

            GoalsMenuPanel goals = Add<GoalsMenuPanel>(Ui("GoalsMenuPanel", panels, false));
            Label(goals.transform, "Title", "GOALS");
            goals.ContentReference = Ui("Content", goals.transform).GetComponent<RectTransform>();
            GameObject row = Ui("GoalItem", null);
            GoalItem item = Add<GoalItem>(row);
            item.icon = Img(row.transform, "Icon");
            item.nameText = Label(row.transform, "Text");
            item.progressText = Label(row.transform, "Progress");
            item.button = Btn(row.transform, "TakeReward", "TAKE");
            goals.ItemPrefab = Engine.MakePrefab(row);

            Ranking(panels);

            // Each panel but the main one has somewhere to go back to.
            foreach (Transform panel in panels.Cast<Transform>().Skip(1).ToList()) Btn(panel, "Back", "BACK", () => manager.GoBack());
        }

        static void Shop(Transform panels)
        {
            GameObject go = Ui("ShopMenuPanel", panels, false);
            Add<ShopMenuPanel>(go);
            Add<SwipeDetection>(go);
            ToggleGroupManager tabs = Add<ToggleGroupManager>(Ui("Tabs", go.transform));
            tabs.huskyButton = Btn(tabs.transform, "HuskiesTab", "HUSKIES");
            tabs.scarfButton = Btn(tabs.transform, "ScarvesTab", "SCARVES");

            GameObject huskiesGo = Ui("HuskiesPanel", go.transform);
            Sound(huskiesGo, "bought");
            HuskiesPanel huskies = Add<HuskiesPanel>(huskiesGo);
            huskies.ContentRef = Ui("Content", huskiesGo.transform).GetComponent<RectTransform>();
            huskies.BuyButton = Btn(huskiesGo.transform, "Buy", "BUY");
            huskies.AbilityDescription = Label(huskiesGo.transform, "Ability");
            huskies.AbilityIcon = Img(huskiesGo.transform, "AbilityIcon");
            huskies.BoneIcon = Img(huskiesGo.transform, "BoneIcon");
            huskies.PriceText = Label(huskiesGo.transform, "Price");
            huskies.OwnedText = Label(huskiesGo.transform, "Owned", "OWNED");
            GameObject huskyItem = Ui("HuskyItem", null);
            Add<Image>(huskyItem);
            HuskyItem hi = Add<HuskyItem>(huskyItem);
            hi.button = Add<Button>(huskyItem);
            hi.icon = Img(huskyItem.transform, "Icon");
            hi.nameText = Label(huskyItem.transform, "Label");
            hi.defaultSprite = Sprite("LockedHusky");
            huskies.HuskyPrefab = Engine.MakePrefab(huskyItem);

            GameObject scarvesGo = Ui("ScarvesPanel", go.transform);
            scarvesGo.GetComponent<RectTransform>().anchoredPosition = new Vector2(1080, 0);
            ScarvesPanel scarves = Add<ScarvesPanel>(scarvesGo);
            scarves.ContentRef = Ui("Content", scarvesGo.transform).GetComponent<RectTransform>();
            scarves.ScarfName = Label(scarvesGo.transform, "Title", "SCARVES");
            GameObject scarfItem = Ui("ScarfItem", null);
            Add<Image>(scarfItem);
            ScarfItem si = Add<ScarfItem>(scarfItem);
            si.button = Add<Button>(scarfItem);
            si.icon = Img(scarfItem.transform, "Icon");
            si.nameText = Label(scarfItem.transform, "Label");
            scarves.ScarfPrefab = Engine.MakePrefab(scarfItem);

            tabs.huskyPanel = huskiesGo;
            tabs.scarfPanel = scarvesGo;
        }

        static void Options(Transform panels)
        {
            GameObject go = Ui("OptionsMenuPanel", panels, false);
            OptionsMenuPanel options = Add<OptionsMenuPanel>(go);
            Label(go.transform, "Title", "OPTIONS");
            Transform list = Ui("List", go.transform).transform;
            Add<VerticalLayoutGroup>(list.gameObject);
            options.Space = Ui("Space", list);
            Settings3(list, out options.soundSettings, out options.musicSettings, out options.vibrationsSettings);
            options.facebookSettings = Slide<FacebookSettings>(list, "Facebook");
            options.socialSettings = Slide<SocialSettings>(list, "GooglePlay");
            options.socialSettings.Label = options.socialSettings.transform.Find("Label").GetComponent<Text>();
            options.screenSettings = Slide<ScreenSettings>(list, "Screen");

            GameObject graphicsGo = Ui("Graphics", list);
            Add<Image>(graphicsGo);
            GraphicsSettings graphics = Add<GraphicsSettings>(graphicsGo);
            graphics.button = Add<Button>(graphicsGo);
            graphics.button.onClick.AddPersistentListener(graphics.ChangeSettings);
            Label(graphicsGo.transform, "Label", "GRAPHICS");
            graphics.Handle = Img(graphicsGo.transform, "Handle").rectTransform;
            graphics.HighPosition = new Vector3(40, 0);
            graphics.LowPosition = new Vector3(-40, 0);
            options.graphicsSettings = graphics;

            options.panel = Ui("Notice", go.transform, false);
            Label(options.panel.transform, "Text", "GRAPHICS CHANGED");
            options.ErrorGraphicsTest = Label(go.transform, "GraphicsError", "GRAPHICS COULD NOT BE CHANGED").gameObject;
            options.ErrorGraphicsTest.SetActive(false);
        }

        static void Ranking(Transform panels)
        {
            GameObject go = Ui("ScoreMenuPanel", panels, false);
            ScoreMenuPanel ranking = Add<ScoreMenuPanel>(go);
            Label(go.transform, "Title", "RANKING");
            ranking.PersonalRecord = Label(go.transform, "PersonalRecord");
            ranking.LoggedPanel = Ui("Logged", go.transform);
            ranking.ContentRef = Ui("Content", ranking.LoggedPanel.transform).GetComponent<RectTransform>();
            ranking.NotLoggedPanel = Ui("NotLogged", go.transform);
            ranking.LogIntoFacebookButton = Btn(ranking.NotLoggedPanel.transform, "FacebookLogin", "LOG IN WITH FACEBOOK", ranking.FacebookLogin);
            ranking.BestSaviorPrefab = SaviorPrefab();
            ranking.RankInvitationPrefab = InvitationPrefab();
            ranking.RankLoginWithReward = Sprite("RankLoginWithReward");
            ranking.RankLoginWithoutReward = Sprite("RankLoginWithoutReward");
            ranking.RankInvitationWithReward = Sprite("RankInvitationWithReward");
            ranking.RankInvitationWithoutReward = Sprite("RankInvitationWithoutReward");
        }

        // ---- the run ----

        const float PieceLength = 60f;

        static void Game()
        {
            int husky = LayerMask.NameToLayer("Husky"), blocks = LayerMask.NameToLayer("Blocks");
            // The project's physics settings: the immortal husky passes through the blocks.
            Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Immortal"), blocks);
            // The scene's own lighting.
            RenderSettings.ambientLight = new Color(0.2f, 0.2f, 0.2f);
            Music();
            Add<FBManager>(Go("FBManager"));
            Add<AdManager>(Go("AdManager"));
            Add<AppAdvisory.SharingSystem.VSSHARE>(Go("VSSHARE"));

            Transform canvas = Ui("Canvas", null).transform;

            // The Player.
            GameObject player = Go("Player");
            player.tag = "Player";
            player.layer = husky;
            Add<Rigidbody>(player);
            Box(player, new Vector3(0.6f, 1f, 1.2f));
            Add<Animator>(player);
            Sound(player, "headstart");
            PlayerMotor motor = Add<PlayerMotor>(player);
            Set(motor, "_maxAngle", 35f);
            PlayerController controller = Add<PlayerController>(player);
            Set(controller, "ForwardSpeed", 6f);
            Set(controller, "TurnSpeed", 3f);
            PlayerScore score = Add<PlayerScore>(player);
            SkinnedMeshRenderer model = Model<SkinnedMeshRenderer>(player.transform, "Model", 2);
            GameObject fire = Go("Fire", player.transform);
            controller._fireParticleSystem = Add<ParticleSystem>(fire);
            GameObject spot = Go("Spotlight", player.transform);
            Light spotlight = Add<Light>(spot);
            spotlight.intensity = 2;

            GameObject effectors = Go("EffectorParent", player.transform);
            Add<EffectorParent>(effectors);
            ControlEffector control = Effector<ControlEffector>(effectors.transform, canvas, "Switch", true);
            control.GreenImage = Img(canvas, "GreenOverlay");
            control.GreenImage.enabled = false;
            SpeedEffector speed = Effector<SpeedEffector>(effectors.transform, canvas, "Speed", true);
            speed.slowSprite = Sprite("Slow");
            speed.fastSprite = Sprite("Fast");
            Add<ParticleSystem>(Go("Water", speed.transform));
            Effector<TimeEffector>(effectors.transform, canvas, "Time", true);
            GhostEffector ghost = Effector<GhostEffector>(effectors.transform, canvas, "Ghost", true);
            ghost.mRenderer = model;
            FlareEffector flare = Effector<FlareEffector>(effectors.transform, canvas, "Flare", false);
            Add<Animator>(flare.gameObject);
            Add<Light>(Go("FlareLight", flare.transform));

            PlayerInitializer initializer = Add<PlayerInitializer>(player);
            initializer.renderer = model;
            initializer.spotlight = spotlight;

            Add<ClickControls>(Go("ClickControls"));
            Add<TouchControls>(Go("TouchControls"));

            GameObject coneGo = Go("GhostsCone");
            coneGo.transform.position = new Vector3(0, 0, -6);
            GhostsCone cone = Add<GhostsCone>(coneGo);
            Set(cone, "ObjectToFollow", player.transform);
            cone.MaxGhosts = 5;

            GameObject cam = Go("Main Camera");
            cam.tag = "MainCamera";
            cam.transform.position = new Vector3(0, 6, -8);
            cam.transform.rotation = Quaternion.Euler(25, 0, 0);
            Add<Camera>(cam);
            Set(Add<FollowPlayer>(cam), "ObjectToFollow", player.transform);
            Add<BlurOptimized>(cam).enabled = false;
            control.effect = Add<TonemappingColorGrading>(cam);

            GameObject sun = Go("Sun");
            DirectionalLigntIntensity sunLight = Add<DirectionalLigntIntensity>(sun);

            GameObject battery = Ui("FlashLight", canvas);
            FlashLight flashLight = Add<FlashLight>(battery);
            Sound(battery, "refill");
            flashLight.light = spotlight;
            Img(battery.transform, "BatteryIcon");
            flashLight.fill = Img(battery.transform, "BatteryFill");
            flashLight.Sun = sunLight;
            flashLight.VypnutiBaterky = Clip("lampOff");
            flare.FlashLight = flashLight;
            initializer.flashLight = flashLight;

            GameObject audio = Go("RunAudio");
            RunAudioManager run = Add<RunAudioManager>(audio);
            run.NormalSource = Add<AudioSource>(Go("Steps", audio.transform));
            run.NormalSource.clip = Clip("steps", 2f);
            run.NormalSource.loop = true;
            run.SpecialSource = Add<AudioSource>(Go("Water", audio.transform));
            run.SpecialSource.clip = Clip("water", 2f);
            run.SpecialSource.loop = true;
            run.SpecialSource.volume = 0;
            score.RunAudioManager = run;

            GameObject generatorGo = Go("PathGenerator");
            PathGenerator generator = Add<PathGenerator>(generatorGo);
            generator.boneEffectChange = Add<BoneEffectChange>(Ui("BonesIcon", canvas));
            Set(generator.boneEffectChange, "img", Add<Image>(generator.boneEffectChange.gameObject));
            generator.boneEffectChange.summerColor = Color.white;
            generator.boneEffectChange.winterColor = new Color(0.6f, 0.8f, 1f);
            generator.runAudioManager = run;
            generator.SummerPrefabs = new[] { Piece("Summer", blocks) };
            generator.WinterPrefabs = new[] { Piece("Winter", blocks) };

            Weather(player.transform);

            GameObject targetGo = Ui("FacebookTarget", canvas);
            FacebookTarget target = Add<FacebookTarget>(targetGo);
            Set(target, "_playerScore", score);
            Set(target, "_photo", Img(targetGo.transform, "Photo"));
            Set(target, "_distance", Label(targetGo.transform, "Distance"));
            Set(target, "_defaultAvatar", Sprite("Avatar"));

            GameObject abilityGo = Ui("SpecialAbility", canvas);
            SpecialAbility ability = Add<SpecialAbility>(abilityGo);
            ability.Background = Img(abilityGo.transform, "Background");
            ability.Fill = Img(abilityGo.transform, "Fill");
            controller._specialAbility = ability;
            initializer._specialAbility = ability;

            Image left = Img(canvas, "MoveLeft"), right = Img(canvas, "MoveRight");
            left.rectTransform.anchoredPosition = new Vector2(-400, -700);
            right.rectTransform.anchoredPosition = new Vector2(400, -700);
            Add<MoveButton>(left.gameObject).Dir = Direction.Left;
            Add<MoveButton>(right.gameObject).Dir = Direction.Right;

            InGamePanels(canvas, score, flashLight, cone);
        }

        static T Effector<T>(Transform parent, Transform canvas, string name, bool indicator) where T : HuskyEffector
        {
            GameObject go = Go(name + "Effector", parent);
            Sound(go, name.ToLower());
            T effector = Add<T>(go);
            if (indicator)
            {
                GameObject ind = Ui(name + "Indicator", canvas);
                Img(ind.transform, "Icon");
                Set(effector, "Indicator", ind);
                Set(effector, "IndicatorValue", Img(ind.transform, "Value"));
            }
            return effector;
        }

        static GameObject Pickup<T>(string name, int layer) where T : Component
        {
            GameObject go = Go(name);
            go.layer = layer;
            Box(go, new Vector3(1f, 1f, 1f), true);
            Sound(go, name.ToLower());
            Add<SpriteRenderer>(Go("Highlight", go.transform));
            Model<MeshRenderer>(go.transform, "Model");
            Add<T>(go);
            return Engine.MakePrefab(go);
        }

        static GameObject Block(string name, string tag, int layer, float size)
        {
            GameObject go = Go(name);
            go.tag = tag;
            go.layer = layer;
            Box(go, new Vector3(size, 2f, size));
            Model<MeshRenderer>(go.transform, "Mesh");
            Add<Obstacle>(go);
            return Engine.MakePrefab(go);
        }

        static GameObject Piece(string season, int blocks)
        {
            GameObject go = Go(season + "Piece");
            PathPiece piece = Add<PathPiece>(go);
            piece.material = new Material { name = season + "Blocks" };
            Go("Connection", go.transform).transform.localPosition = new Vector3(0, 0, PieceLength);
            Go("Signs_FBX", go.transform).transform.localPosition = new Vector3(6, 0, 4);
            Add<ShadowReceiver>(Go("ShadowReceiver", go.transform));
            GameObject puddle = Go("Puddle", go.transform);
            puddle.layer = LayerMask.NameToLayer("WaterTrigger");
            puddle.transform.localPosition = new Vector3(-4, 0, PieceLength * 0.8f);
            Box(puddle, new Vector3(4, 1, 4), true);
            Add<Puddle>(puddle);

            piece.Blocks = new[] { Block("Tree", "Tree", blocks, 0.5f), Block("Rock", "Rock", blocks, 0.8f) };
            piece.Bonuses = new[]
            {
                Pickup<Speeder>("Speeder", 0), Pickup<Switcher>("Switcher", 0), Pickup<TimeObject>("TimeObject", 0),
                Pickup<Ghoster>("Ghoster", 0), Pickup<Flare>("Flare", 0), Pickup<RandomObject>("RandomObject", 0)
            };
            piece.Bone = new[] { Pickup<Bone>("Bone", 0) };

            GameObject puppy = Go("Puppy");
            puppy.tag = "Puppy";
            Add<Rigidbody>(puppy).isKinematic = true;
            Box(puppy, new Vector3(0.6f, 0.6f, 0.6f), true);
            Sound(puppy, "puppy");
            Add<SpriteRenderer>(Go("Highlight", puppy.transform));
            Model<MeshRenderer>(puppy.transform, "Model");
            Add<ParticleSystem>(Go("Splash", puppy.transform));
            Puppy p = Add<Puppy>(puppy);
            p.BlockLayerMask = 1 << blocks;
            p.WaterTriggerLayerMask = 1 << LayerMask.NameToLayer("WaterTrigger");
            piece.Puppy = new[] { Engine.MakePrefab(puppy) };

            GameObject ghost = Go("Ghost");
            Add<Rigidbody>(ghost);
            SphereCollider sphere = Add<SphereCollider>(ghost);
            sphere.isTrigger = true;
            Sound(ghost, "ghost");
            Add<GhostMotor>(ghost);
            Add<Ghost>(ghost);
            GameObject visual = Go("Visual", ghost.transform);
            Add<GhostHovering>(visual);
            Breathing breathing = Add<Breathing>(Model<MeshRenderer>(visual.transform, "Body").gameObject);
            breathing.minMult = 0.9f;
            breathing.maxMult = 1.1f;
            breathing.intensity = 1f;
            piece.Ghost = new[] { Engine.MakePrefab(ghost) };
            return Engine.MakePrefab(go);
        }

        static void Weather(Transform player)
        {
            GameObject weather = Go("Weather");
            weather.transform.position = new Vector3(0, 10, 10);
            EraserFollowPlayer eraser = Add<EraserFollowPlayer>(weather);
            Set(eraser, "ObjectToFollow", player);
            Set(eraser, "snowParticleSystem", Add<ParticleSystem>(Go("Snow", weather.transform)));
            Set(eraser, "rainParticleSystem", Add<ParticleSystem>(Go("Rain", weather.transform)));

            GameObject lightning = Go("Lightning");
            Add<Light>(lightning);
            Add<Animator>(lightning);
            Sound(lightning, "thunder");
            Add<Lightening>(lightning);

            GameObject fog = Go("Fog");
            for (int i = 0; i < 4; i++) Add<SpriteRenderer>(Go("Cloud" + i, fog.transform));
            Add<MoveChildren>(fog);
        }

        static void InGamePanels(Transform canvas, PlayerScore score, FlashLight flashLight, GhostsCone cone)
        {
            GameObject managerGo = Ui("InGamePanelManager", canvas);
            InGamePanelManager manager = Add<InGamePanelManager>(managerGo);
            manager.PlayerScore = score;
            GameObject loading = Label(canvas, "LoadingScreen", "LOADING").gameObject;
            loading.SetActive(false);

            // 0: the panel during the run.
            GameObject mainGo = Ui("MainInGamePanel", managerGo.transform);
            MainInGamePanel main = Add<MainInGamePanel>(mainGo);
            Btn(mainGo.transform, "Pause", "PAUSE", main.SwitchPause);
            main.BonesDisplayerToInit = Bones(mainGo.transform);
            main.HeadStartButton = Btn(mainGo.transform, "HeadStart", "0", main.ActivateHeadStart);
            main.HeadStartCountdownImage = Img(main.HeadStartButton.transform, "Countdown");
            main.CountDownText = Label(mainGo.transform, "CountDown", "5");
            main.CountDownText.gameObject.SetActive(false);
            main.pauseMenu = Ui("PauseMenu", mainGo.transform, false);
            Label(main.pauseMenu.transform, "Title", "PAUSED");
            main.HintText = Label(main.pauseMenu.transform, "Hint");
            Btn(main.pauseMenu.transform, "Resume", "RESUME", main.SwitchPause);
            Btn(main.pauseMenu.transform, "Menu", "MENU", main.ReturnToMainMenu);
            Settings3(main.pauseMenu.transform, out main.soundSettings, out main.musicSettings, out main.vibrationsSettings);
            main.LoadingScreen = loading;
            GameObject tutorial = Ui("Tutorial", mainGo.transform, false);
            Label(tutorial.transform, "Text", "SWIPE DOWN TO USE YOUR ABILITY. TAP TO START");
            main.Tutorial = Add<TutorialScript>(tutorial);

            // 1: the continue offer.
            GameObject preGo = Ui("PreEndInGamePanel", managerGo.transform, false);
            PreEndInGamePanel pre = Add<PreEndInGamePanel>(preGo);
            Label(preGo.transform, "Title", "CONTINUE?");
            pre.RevivesText = Label(preGo.transform, "Revives");
            pre.ContinueButton = Btn(preGo.transform, "Continue", "REVIVE", pre.ContinueClicked);
            Btn(preGo.transform, "NoThanks", "NO, THANKS", pre.DeclineClicked);

            // 2: the end screen.
            GameObject endGo = Ui("EndInGamePanel", managerGo.transform, false);
            EndInGamePanel end = Add<EndInGamePanel>(endGo);
            end.igpm = manager;
            Label(endGo.transform, "Title", "GAME OVER");
            end.distanceText = Label(endGo.transform, "Distance");
            end.TopDistanceText = Label(endGo.transform, "TopDistance");
            end.bonesText = Label(endGo.transform, "Bones");
            end.screenText = Label(endGo.transform, "ScreenText", "I RAN xxx M");
            end.doubleBones = end.WatchAdToDoubleBones = Btn(endGo.transform, "WatchAd", "WATCH AD: DOUBLE BONES", end.AdDoubleBonesClicked);
            end.WatchAdToDoubleBonesUnlocked = Sprite("WatchAdUnlocked");
            end.WatchAdToDoubleBonesLocked = Sprite("WatchAdLocked");
            Btn(endGo.transform, "Menu", "MENU", end.MenuClicked);
            Btn(endGo.transform, "Restart", "RESTART", end.RestartClicked);
            manager.BonesButton = Btn(endGo.transform, "BonesStore", "BONES STORE", manager.SwitchToBonesStore);
            Btn(endGo.transform, "About", "ABOUT", manager.SwitchToAbout);
            end.ShareButton = Btn(endGo.transform, "Share", "SHARE", AppAdvisory.SharingSystem.VSSHARE.DOOpenShareWindow);
            end.ShareRewardTextMobile = Img(endGo.transform, "ShareRewardMobile");
            end.ShareRewardTextTablet = Img(endGo.transform, "ShareRewardTablet");
            end.ShareWithReward = Sprite("ShareWithReward");
            end.ShareWithoutReward = Sprite("ShareWithoutReward");
            end.LoggedInSaviors = Ui("LoggedInSaviors", endGo.transform, false);
            end.bestSaviorsParent = end.LoggedInSaviors.GetComponent<RectTransform>();
            end.NotLoggedInSaviors = Ui("NotLoggedInSaviors", endGo.transform);
            end.LogIntoFacebookButton = Btn(end.NotLoggedInSaviors.transform, "FacebookLogin", "LOG IN WITH FACEBOOK", end.LoginToFacebookClicked);
            end.RankLoginWithReward = Sprite("RankLoginWithReward");
            end.RankLoginWithoutReward = Sprite("RankLoginWithoutReward");
            end.BestSaviorPrefab = SaviorPrefab();
            end.RankInvitationPrefab = InvitationPrefab();
            end.LoadingScreen = loading;
            end.flashLight = flashLight;
            end.ghostsCone = cone;

            manager.bonesMenuPanel = BonesStore(canvas, false);
            Btn(manager.bonesMenuPanel.transform, "Close", "CLOSE", manager.SwitchBackToDeathScreen);
            manager.aboutMenuPanel = About(canvas, false);
            Btn(manager.aboutMenuPanel.transform, "Close", "CLOSE", manager.SwitchFromAbout);
        }
    }
}
