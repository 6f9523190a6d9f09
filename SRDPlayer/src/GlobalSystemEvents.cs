using System;
using UnityEngine.SceneManagement;

/// <summary>
/// Application and scene notifications, relayed by AppEventDispatcher.
/// </summary>
public static class GlobalSystemEvents
{
    public static Action OnAppBeginEvent;
    public static Action OnAppEndEvent;
    public static Action<int, string, Scene> OnSceneLoaded;
    public static Action<int, string, Scene> OnSceneUnloaded;
}
