using UnityEngine;

/// <summary>
/// The one component of type T in the scene. Awake sets it; a caller that asks earlier gets the one
/// found in the scene.
/// </summary>
public class SceneSingleton<T> : MonoBehaviour where T : SceneSingleton<T>
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
                instance = FindObjectOfType<T>();
            return instance;
        }
    }

    public virtual void Awake()
    {
        instance = (T)this;
    }
}
