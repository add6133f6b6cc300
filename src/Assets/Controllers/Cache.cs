/*
 * Holds one registry, reached through Instance, that maps each GenerableType to its object pool.
 * It also relays returns to any listener of ReturnedToCache. Init has to run before any GetCache
 * call, because until then the dictionary is empty and every lookup throws KeyNotFoundException.
 * Init builds six pools, and each one instantiates its copies at once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Controllers
{
    public class Cache
    {

        /// <summary>
        /// Created eagerly when the type is first used; the private constructor keeps this the only
        /// instance.
        /// </summary>
        private static Cache _instance = new Cache();
        /// <summary>
        /// Raised by AbstractCache.ReturnObjectToCache with the type of the object just put back.
        /// </summary>
        public event Action<GenerableType> ReturnedToCache;

        private Cache()
        {
        }

        public static Cache Instance
        {
            get
            {
                return _instance;
            }
        }

        BlocksCache _blocks;
        public BlocksCache Blocks
        {
            get
            {
                return _blocks;
            }
        }

        BonesCache _bones;
        public BonesCache Bones
        {
            get
            {
                return _bones;
            }
        }

        GhostsCache _ghosts;
        public GhostsCache Ghosts
        {
            get
            {
                return _ghosts;
            }
        }

        BonusesCache _bonuses;
        public BonusesCache Bonuses
        {
            get
            {
                return _bonuses;
            }
        }

        PuppiesCache _puppies;
        public PuppiesCache Puppies
        {
            get
            {
                return _puppies;
            }
        }

        DegradesCache _degrades;

        DecorationsCache _decorations;
        public DecorationsCache Decorations
        {
            get
            {
                return _decorations;
            }
        }

        Dictionary<GenerableType, AbstractCache> _caches = new Dictionary<GenerableType, AbstractCache>();

        public AbstractCache GetCache(GenerableType cacheType)
        {
            return _caches[cacheType];
        }

        /// <summary>
        /// Finds the pool from an object's name prefix, e.g. "3_Bones" gives (GenerableType)3. A
        /// name that does not start with a digit logs an error and returns null.
        /// </summary>
        public AbstractCache GetCache(GameObject go)
        {
            int returnedInt;
            if (int.TryParse(go.name.Substring(0, 1), out returnedInt))
                return _caches[(GenerableType)returnedInt];
            else
            {
                Debug.LogError("Cannot return to cache " + go.name);
                return null;
            }
        }

        public AbstractCache GetCache(int i)
        {
            return _caches[(GenerableType)i];
        }

        /// <summary>
        /// Replaces the dictionary, so a second call builds fresh pools and instantiates every copy
        /// again.
        /// </summary>
        public void Init()
        {
            _caches = new Dictionary<GenerableType, AbstractCache>();

            // The numbers are pool sizes. For example, the block pool holds exactly 100 copies and
            // never grows.
            _caches.Add(GenerableType.Blocks, new BlocksCache(100));
            _caches.Add(GenerableType.Bones, new BonesCache(50));
            _caches.Add(GenerableType.Ghosts, new GhostsCache(55));
            _caches.Add(GenerableType.Bonuses, new BonusesCache(80));
            _caches.Add(GenerableType.Puppies, new PuppiesCache(40));
            _caches.Add(GenerableType.Decorations, new DecorationsCache(250));
        }


        /// <summary>
        /// The null check keeps a raise with no subscribers from throwing.
        /// </summary>
        public void RaiseReturnedToCache(GenerableType gt)
        {
            if (ReturnedToCache != null)
                ReturnedToCache(gt);
        }
    }
}
