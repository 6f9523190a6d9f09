/*
 * Wraps a lookup key whose text is fetched from LocalizationSystem on every read of value; plain
 * strings convert to it implicitly.
 */
using System;
using UnityEngine;


[Serializable]
public struct LocalizedString
{
    public string key;

    public LocalizedString(string key)
    {
        this.key = key;
    }

    public string value
    {
        get
        {
            // Nothing is cached, so each read repeats the lookup.
            return LocalizationSystem.GetLocalizedValue(key);
        }
    }

    // Implicit operator to convert string to LocalizedString
    public static implicit operator LocalizedString(string key)
    {
        return new LocalizedString(key);
    }
}
