/*
 * Watches a Menu's Active flag every frame and acts only on the frame it changes, and only while
 * the panel object is active. When the menu opens, it cancels any running fade on its light fading
 * controller. It then uses the MenuController singleton to dim the explore view, fade the shared
 * thumbnail material and pause the model name animation. When the menu closes, it cancels the fade
 * and runs the MenuController's hide-wait routine as a coroutine.
 */
using UnityEngine;

public class CheckActiveMenu : MonoBehaviour
{
    public Menu checkMenu;
    public GameObject panel;
    /// <summary>
    /// Active value from the previous frame. It starts false, so a menu already active on the first
    /// frame counts as an opening.
    /// </summary>
    bool menuBefActive;
    /// <summary>
    /// Last hide-wait enumerator passed to StartWaitHide; each closing overwrites it.
    /// </summary>
    public System.Collections.IEnumerator waitHideEnumerator;
    public LightFadingController lightFadingController;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        bool menuCurAct = checkMenu.Active;
        if (menuCurAct != menuBefActive)
        {
            if (panel.activeSelf)
            {
                if (menuCurAct)
                {
                    
                    // Stops a fade still in flight and clears the field, so later null checks see
                    // no running fade.
                    if (lightFadingController.fadeCoroutine != null)
                    {
                        Singleton<CoroutineHandler>.Instance.StopCoroutine(lightFadingController.fadeCoroutine);
                        lightFadingController.fadeCoroutine = null;
                    }

                    Singleton<MenuController>.Instance.lightFadingController.fadeStatus = false;
                    Singleton<MenuController>.Instance._exploreDimmer.dim();
                    Singleton<MenuController>.Instance.lightFadingController.FadeRatioThumbnail(Singleton<MenuController>.Instance.lightFadingController.meshRenderer.sharedMaterial, 0, 0.7f);
                    
                    // Pause Animation model name
                    Singleton<MenuController>.Instance.textAnimation.PauseModelNameAnim();
                }
                else
                {
                    
                    // Same cancel as on opening, so the hide routine never overlaps an earlier
                    // fade.
                    if (lightFadingController.fadeCoroutine != null)
                    {
                        Singleton<CoroutineHandler>.Instance.StopCoroutine(lightFadingController.fadeCoroutine);
                        lightFadingController.fadeCoroutine = null;
                    }
                    waitHideEnumerator = Singleton<MenuController>.Instance.WaitHideMenu();
                    StartCoroutine(StartWaitHide(waitHideEnumerator));
                }
            }
            
        }
        // Recorded even when the panel is inactive, so a change made while the panel is hidden is
        // used up and not acted on later.
        menuBefActive = menuCurAct;

    }

    /// <summary>
    /// Runs the given enumerator as a nested coroutine on this component; yielding it waits until
    /// it finishes.
    /// </summary>
    System.Collections.IEnumerator StartWaitHide(System.Collections.IEnumerator waitHideEnumerator)
    {
        yield return waitHideEnumerator;
    }
}
