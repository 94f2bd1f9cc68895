using UnityEngine;

/// <summary>
/// MonoBehaviour twin of Singleton: Instance is the scene's active object of T when there is one,
/// otherwise a new GameObject named after T is made on first access. Subclasses keep their own
/// Awake (and DontDestroyOnLoad), so nothing here relies on one.
/// </summary>
public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    private static T _instance;
    private static bool _hasDestroyed;

    public static T Instance
    {
        get
        {
            // A destroyed instance compares equal to null. Another object of T in the scene may
            // take its place, but no new object is made for it: OnDestroy handlers test
            // "Instance != null" while the app shuts down, and must get null.
            if (_instance == null)
            {
                T found = FindObjectOfType<T>();
                if (found != null)
                {
                    _instance = found;
                    _hasDestroyed = false;
                }
                else if (!_hasDestroyed)
                {
                    _instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
            }
            return _instance;
        }
    }

    protected void OnDestroy()
    {
        _hasDestroyed = true;
    }
}
