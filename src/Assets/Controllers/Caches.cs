/*
 * Concrete object pools whose only content is their class name. AbstractCache strips "Cache" from
 * that name to find the GenerableType, the Resources folder and the parent scene object. Renaming
 * one of these classes therefore changes what it loads and where its copies go.
 */
using UnityEngine;

namespace Assets.Controllers
{
    public class DecorationsCache : AbstractCache
    {
        /// <summary>
        /// The count goes straight to AbstractCache, which instantiates that many copies at
        /// construction.
        /// </summary>
        public DecorationsCache(int countToCreate) : base(countToCreate)
        {
        }
    }

    public class BlocksCache : AbstractCache
    {
        public BlocksCache(int countToCreate) : base(countToCreate)
        {
        }
    }

    public class BonesCache : AbstractCache
    {
        public BonesCache(int countToCreate) : base(countToCreate)
        {
        }
    }

    public class GhostsCache : AbstractCache
    {
        public GhostsCache(int countToCreate) : base(countToCreate)
        {
        }
    }

    public class BonusesCache : AbstractCache
    {
        public BonusesCache(int countToCreate) : base(countToCreate)
        {
        }
    }

    public class PuppiesCache : AbstractCache
    {
        public PuppiesCache(int countToCreate) : base(countToCreate)
        {
        }
    }

    public class DegradesCache : AbstractCache
    {
        public DegradesCache(int countToCreate) : base(countToCreate)
        {
        }
    }

}
