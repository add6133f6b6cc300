// Stand-in for the device's vibration: prints it.
using UnityEngine;

public static class Vibration
{
    public static void Vibrate(long milliseconds)
    {
        Debug.Log("Vibrate " + milliseconds + " ms");
    }
}
