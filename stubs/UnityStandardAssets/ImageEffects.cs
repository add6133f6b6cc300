// Stand-in for the Unity standard assets' image effects: components that keep `enabled` and draw
// nothing.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class BlurOptimized : MonoBehaviour
    {
    }
}

namespace UnityStandardAssets.CinematicEffects
{
    public class TonemappingColorGrading : MonoBehaviour
    {
    }
}
