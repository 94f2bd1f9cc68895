/*
 * Lazily creates one shared instance of T on the first read of Instance and returns that same
 * object on later reads.
 */
using System;

public abstract class Singleton<T> where T : class, new()
{
    private static T _instance;

    protected Singleton()
    {
    }

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = Activator.CreateInstance<T>();
            }
            return _instance;
        }
    }
}
