using System.Collections.Generic;

/// <summary>
/// A dictionary from keys to values.
/// </summary>
public class Map<TKey, TValue> : Dictionary<TKey, TValue>
{
}
