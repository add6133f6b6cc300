/*
 * Two graphics quality levels, Low and High, with ordinals 0 and 1.
 */
using UnityEngine;

namespace Assets.Scripts.Controllers
{
    public enum GraphicsSettingsEnum
    {
        Low,
        High
    }
}
