using System.Collections.Generic;
using UnityEngine;

public class GC
{
    /// <summary>
    /// Color takes 0–1 floats, so the 0–255 components are divided by 255.
    /// </summary>
    public static readonly List<Color> Ramecky = new List<Color>()
    {
        new Color(252/255f,221/255f,91/255f),
        new Color(177/255f,177/255f,178/255f),
        new Color(204/255f,156/255f,116/255f),
        new Color(255/255f,255/255f,255/255f)
    };
}
