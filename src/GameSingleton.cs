using UnityEngine;

/// <summary>
/// One for the whole game: the first is kept across scene loads, and a later copy, such as the one
/// in a scene loaded again, destroys itself.
/// </summary>
public class GameSingleton<T> : SceneSingleton<T> where T : SceneSingleton<T>
{
    public override void Awake()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        base.Awake();
        DontDestroyOnLoad(gameObject);
    }
}
