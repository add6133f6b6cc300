/*
 * Six categories of generable objects, from Blocks through Decorations.
 */
using UnityEngine;

namespace Assets.Controllers
{
    public enum GenerableType
    {
        Blocks,
        Bones,
        Ghosts,
        Bonuses,
        Puppies,
        Decorations
    }
}
