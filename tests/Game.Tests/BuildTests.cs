using Assets.Scripts.Controllers;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class BuildTests
    {
        [Fact]
        public void InitializerRegistersTheGameDataOnce()
        {
            Game.Fresh();
            new GameObject("Initializer").AddComponent<Initializer>();
            Engine.Frame();
            new GameObject("Initializer").AddComponent<Initializer>();
            Engine.Frame();

            var data = PlayerDataController.Instance;
            Assert.Equal(6, data.Huskies.Count);
            Assert.Equal(11, data.Scarves.Count);
            Assert.Equal(2, data.Upgrades.Count);
            Assert.Equal(3, data.Additions.Count);
            Assert.Equal(10, GoalManager.Instance.Goals.Count);
            Assert.Empty(Engine.Errors);
        }
    }
}
