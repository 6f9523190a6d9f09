/*
 * Relays Unity's scene load and unload notifications and application start and quit into the
 * GlobalSystemEvents callbacks, passing each scene's build index, name and Scene value.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AppEventDispatcher : MonoBehaviour
{
    void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable keeps one handler per enable, so a
        // re-enabled component does not relay each scene event twice.
        SceneManager.sceneUnloaded += OnSceneUnloaded;
        SceneManager.sceneLoaded   += OnSceneLoaded;
    }

    private void Start()
    {
        GlobalSystemEvents.OnAppBeginEvent?.Invoke();
    }
    
    void OnSceneUnloaded(Scene unloadedScene)
    {
        GlobalSystemEvents.OnSceneUnloaded?.Invoke(unloadedScene.buildIndex, unloadedScene.name, unloadedScene);
    }
    
    void OnSceneLoaded(Scene loadedScene, LoadSceneMode mode)
    {
        GlobalSystemEvents.OnSceneLoaded?.Invoke(loadedScene.buildIndex, loadedScene.name, loadedScene);
    }
    
    void OnApplicationQuit()
    {
        GlobalSystemEvents.OnAppEndEvent?.Invoke();
    }

    void OnDisable()
    {
        SceneManager.sceneUnloaded -= OnSceneUnloaded;
        SceneManager.sceneLoaded   -= OnSceneLoaded;
    }
}
