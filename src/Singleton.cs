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
            // Created lazily on first access with no locking, so simultaneous first access from
            // several threads could create two instances.
            if (Singleton<T>._instance == null)
            {
                Singleton<T>._instance = Activator.CreateInstance<T>();
            }
            return Singleton<T>._instance;
        }
    }
}
