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
    /// The run, J19 to J34, played through the host's scenes as a player would.
    /// </summary>
    public class RunTests
    {
        static Transform Player { get { return GameObject.FindGameObjectWithTag("Player").transform; } }

        static PathPiece[] Pieces { get { return Object.FindObjectsOfType<PathPiece>(); } }

        /// <summary>Buys in the bones store, by the row's name, as many times as asked.</summary>
        static void Buy(string addition, int times)
        {
            Game.Do("click BonesButton");
            var item = Object.FindObjectsOfType<AdditionItem>().First(a => a.Addition.Name == addition);
            for (int i = 0; i < times; i++) item.button.onClick.Invoke();
            Game.Do("key Escape");
        }

        /// <summary>Puts a clone of the trail's own prefab in the husky's way.</summary>
        static GameObject InTheWay(System.Func<PathPiece, GameObject[]> array, string name, float ahead = 1.5f)
        {
            GameObject prefab = array(Pieces[0]).First(p => p.name == name);
            return Object.Instantiate(prefab, Player.position + Vector3.forward * ahead, Quaternion.identity);
        }

        [Fact]
        public void J19_TrailPiecesJoinScatterAndGo()
        {
            Game.Start(bones: 1000);
            Buy("HEADSTART", 1);
            Game.Do("click Play", "wait 0.1");
            PathPiece first = Pieces.Single();
            Assert.NotNull(first.transform.Find("Signs_FBX"));
            var blocks = first.GetComponentsInChildren<Obstacle>();
            Assert.Equal(47, blocks.Length);
            Assert.True(blocks.All(b => b.transform.position.z > first.transform.position.z + 12));
            Game.Do("click Tutorial", "click HeadStart", "wait 1");
            Assert.Contains(first.GetComponentsInChildren<MeshRenderer>(), r => r.name.StartsWith("GroupOf"));
            PathPiece second = Pieces.First(p => p != first);
            Assert.Equal(first.transform.Find("Connection").position, second.transform.position);
            Assert.Null(second.transform.Find("Signs_FBX"));
            Assert.Equal(71, second.GetComponentsInChildren<Obstacle>().Length);
            Game.Do("wait 2");
            Assert.False(first);
            Assert.True(Difficulty.Counter >= 3);
        }

        [Fact]
        public void J20_PlayerInitializerDressesTheHuskyAndSetsItsAbilityAndLamp()
        {
            Game.Start(bones: 3100);
            Game.Do("click BonesButton", "click Buy", "key Escape", "click Shop", "click ZOMBIE", "click Buy", "key Escape", "click Play", "wait 0.1");
            Assert.IsType<ZombieHusky>(Husky.Active);
            var ability = Object.FindObjectOfType<SpecialAbility>();
            Assert.True(ability.IsPassive);
            Assert.Equal("Husky/Zombie/specialBack", ability.Background.sprite.name);
            Assert.True(Player.GetComponentInChildren<ControlEffector>().blockSwiching);
            Assert.Equal(12f, Object.FindObjectOfType<FlashLight>().MaxBatteryLife);
            Material[] materials = Player.GetComponentInChildren<SkinnedMeshRenderer>().sharedMaterials;
            Assert.Equal(PlayerDataController.Instance.GetCurrentHusky().Texture, materials[0].mainTexture);
            Assert.Equal(PlayerDataController.Instance.GetCurrentScarf().Texture, materials[1].mainTexture);
        }

        [Fact]
        public void J21_KeysMouseAndButtonsSteerWithinTheAngle()
        {
            Game.ToRun();
            Game.Do("hold A 0.5");
            Assert.True(Player.position.x < -0.5f);
            Assert.InRange(Heading, -35.1f, -1f);
            Game.Do("hold RightArrow 1.5");
            Assert.InRange(Heading, 1f, 35.1f);
            Game.Do("touch MoveLeft 1");
            Assert.InRange(Heading, -35.1f, -1f);
            EffectorParent.GetEffector(typeof(ControlEffector)).DoEffect(5);
            Game.Do("hold D 1");
            Assert.InRange(Heading, -35.1f, -1f);
        }

        /// <summary>The husky's turn, left negative.</summary>
        static float Heading
        {
            get { float a = Player.eulerAngles.y; return a > 180 ? a - 360 : a; }
        }

        [Fact]
        public void J22_PickupsScoreAndStartTheirEffects()
        {
            Game.ToRun();
            InTheWay(p => p.Bone, "Bone");
            Game.Do("wait 0.5");
            Assert.Equal(1, PlayerScore.ThisPlayerScore.Bones);

            InTheWay(p => p.Bonuses, "Speeder");
            Game.Do("wait 0.5");
            var speed = (SpeedEffector)EffectorParent.GetEffector(typeof(SpeedEffector));
            Assert.Equal(1.15f, speed.Speed);
            Assert.True(Game.Named("SpeedIndicator").activeSelf);

            InTheWay(p => p.Bonuses, "TimeObject");
            Game.Do("wait 0.3");
            Assert.Equal(0.7f, Time.timeScale);

            InTheWay(p => p.Bonuses, "Switcher");
            Game.Do("wait 0.3");
            Assert.True(((ControlEffector)EffectorParent.GetEffector(typeof(ControlEffector))).IsSwitched);

            InTheWay(p => p.Bonuses, "Ghoster");
            Game.Do("wait 0.3");
            Assert.Equal(LayerMask.NameToLayer("Immortal"), Player.gameObject.layer);

            InTheWay(p => p.Bonuses, "Flare");
            Game.Do("wait 2");
            Assert.False(Object.FindObjectOfType<FlashLight>().light.enabled);

            var random = InTheWay(p => p.Bonuses, "RandomObject", 5);
            Assert.Single(random.GetComponents<PickupableActionableMonoBehaviour>());

            InTheWay(p => p.Puppy, "Puppy");
            Game.Do("wait 0.3");
            Assert.Equal(6, PlayerScore.ThisPlayerScore.Bones);

            Transform puddle = Pieces[0].transform.Find("Puddle");
            GameObject wanderer = InTheWay(p => p.Puppy, "Puppy", 12);
            puddle.position = wanderer.transform.position;
            Game.Do("wait 0.2");
            Assert.True(wanderer.GetComponentInChildren<ParticleSystem>().isPlaying == !PathGenerator.IsWinter);
            puddle.position = Player.position + Vector3.forward;
            Game.Do("wait 0.2");
            Assert.Equal(0.8f, speed.Speed);
            Assert.Equal(1f, PlayerScore.ThisPlayerScore.RunAudioManager.SpecialSource.volume);

            Game.Do("wait 8");
            Assert.Equal(1f, speed.Speed);
            Assert.Equal(1f, Time.timeScale);
            Assert.False(Game.Named("SpeedIndicator"));
            Assert.Equal(LayerMask.NameToLayer("Husky"), Player.gameObject.layer);
            Assert.True(Object.FindObjectOfType<FlashLight>().light.enabled);
        }
    }
}
