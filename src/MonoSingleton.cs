/*
 * Lazily resolves one cached instance per type: an existing scene object of that type if one is
 * found, otherwise a new GameObject carrying the component.
 */
using UnityEngine;

public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    private static T instance;

    public static T GetInstance()
    {
        if (instance == null)
        {
            instance = FindObjectOfType(typeof(T)) as T;
            if (instance == null)
            {
                instance = new GameObject("Singleton of " + typeof(T)).AddComponent<T>();
            }
        }

        return instance;
    }

    protected MonoSingleton()
    {
    }
}
