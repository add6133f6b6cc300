using System.Collections.Generic;
using UnityEngine;

public class GC
{
    /// <summary>
    /// Color takes 0–1 floats, so components above 1 are stored unclamped as given.
    /// </summary>
    public static readonly List<Color> Ramecky = new List<Color>()
    {
        new Color(252,221,91),
        new Color(177,177,178),
        new Color(204,156,116),
        new Color(255,255,255)
    };
}
