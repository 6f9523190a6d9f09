/*
 * Gives subclasses a lazily found shared instance. The first lookup searches all loaded objects of
 * type T, inactive ones included, and caches the result. Unity's null check repeats the search
 * after the cached object is destroyed, and the property returns null if none exists.
 */
using UnityEngine;

[DisallowMultipleComponent]
public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;
    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(T), true) as T;
            }

            return instance;
        }
    }
}
