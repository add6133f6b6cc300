/*
 * Two xUnit tests build small scenes through Engine.Build, then step frames with Engine.Frame and
 * check the results. The first test registers a prefab for each GenerableType and initialises
 * Cache. It then checks the Bones pool: how it names and parents what it hands out, and how it
 * takes an object back after an Eraser trigger touches it. The second test wires a cone preview, a
 * follower and a two-panel UI, then checks each after one frame.
 */
using System;
using System.Linq;
using Assets.Controllers;
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The object pools and the helpers no scene of the game holds, set up as a scene would.
    /// </summary>
    public class ToolTests
    {
        [Fact]
        public void CachePoolsHandOutAndTakeBackByTheirType()
        {
            Game.Fresh();
            Engine.Build(() =>
            {
                // For each enum name this adds a scene parent and a prefab at "Name/NameItem", so
                // Bones gives "Bones/BonesItem".
                foreach (string type in Enum.GetNames(typeof(GenerableType)))
                {
                    new GameObject(type);
                    GameObject prefab = new GameObject(type + "Item");
                    // The prefab's collider is what the eraser's trigger touches later in this
                    // test.
                    prefab.AddComponent<BoxCollider>();
                    Resources.Register(type + "/" + type + "Item", Engine.MakePrefab(prefab));
                }
            });
            Cache.Instance.Init();
            GameObject bone = Cache.Instance.GetCache(GenerableType.Bones).GetObject();
            Assert.True(bone.activeSelf);
            // The first object handed out carries a "1_" prefix and sits under the parent named
            // after its type.
            Assert.Equal("1_Bones", bone.name);
            Assert.Equal("Bones", bone.transform.parent.name);
            // Looking a pool up by one of its objects gives the same pool as looking it up by
            // type.
            Assert.Same(Cache.Instance.GetCache(GenerableType.Bones), Cache.Instance.GetCache(bone));

            GenerableType? returned = null;
            Cache.Instance.ReturnedToCache += t => returned = t;
            // Unity reports trigger contact only when one side has a Rigidbody.
            GameObject eraser = new GameObject("Eraser", typeof(Rigidbody));
            eraser.AddComponent<BoxCollider>().isTrigger = true;
            eraser.AddComponent<Eraser>();
            eraser.transform.position = bone.transform.position;
            Engine.Frame();
            Engine.Frame();
            Assert.False(bone.activeSelf);
            Assert.Equal(GenerableType.Bones, returned);
            // The taken-back bone is handed out again instead of a new copy.
            Assert.Same(bone, Cache.Instance.GetCache(GenerableType.Bones).GetObject());
        }

        [Fact]
        public void HelpersPreviewTheConeFollowAndShowOnePanel()
        {
            Game.Fresh();
            GameObject target = new GameObject("Target");
            ConeTest preview = null;
            FollowPlayerTest follower = null;
            FacebookPanel panel = null;
            GameObject loggedIn = null, loggedOut = null;
            Engine.Build(() =>
            {
                GameObject cone = new GameObject("GhostsCone");
                Kit.Set(cone.AddComponent<GhostsCone>(), "ObjectToFollow", target.transform);
                preview = cone.AddComponent<ConeTest>();
                follower = new GameObject("Follower").AddComponent<FollowPlayerTest>();
                follower.ObjectToFollow = target.transform;
                follower.transform.position = new Vector3(0, 3, 0);
                panel = new GameObject("FacebookPanel").AddComponent<FacebookPanel>();
                loggedIn = Kit.Ui("LoggedIn", panel.transform);
                loggedOut = Kit.Ui("LoggedOut", panel.transform);
                Kit.Set(panel, "loggedIn", loggedIn.GetComponent<RectTransform>());
                Kit.Set(panel, "loggedOut", loggedOut.GetComponent<RectTransform>());
            });
            preview.generate = true;
            target.transform.position = new Vector3(2, 0, 5);
            Engine.Frame();
            // One frame with generate set must leave exactly 100 objects named "Cube".
            Assert.Equal(100, UnityEngine.Object.FindObjectsOfType<MeshFilter>().Count(m => m.name == "Cube"));
            // The follower keeps its own height of 3 and takes the target's x and z, so (2,0,5)
            // becomes (2,3,5).
            Assert.Equal(new Vector3(2, 3, 5), follower.transform.position);
            // Before any call, only the logged-out panel shows; ManagePanels(true) swaps them.
            Assert.True(loggedOut.activeSelf && !loggedIn.activeSelf);
            panel.ManagePanels(true);
            Assert.True(loggedIn.activeSelf && !loggedOut.activeSelf);
        }
    }
}
