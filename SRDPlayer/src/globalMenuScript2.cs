/*
 * Runs a menu of MENU_COUNT items with one selected at a time. Showing or hiding the menu blocks
 * player input for half a second, and after each selection change a 0.3 second delay must pass
 * before the static guiDelay flag lets ShowUI change the selection again. updateGUI moves the
 * focus light onto the selected item and shows that item's fader while hiding the rest.
 */
using UnityEngine.Rendering.HighDefinition;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Rendering;
using SRD;
using SRDPlayer.Theme;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class globalMenuScript2 : MonoBehaviour
{
    public int MENU_COUNT = 3;

    //constant pos
    public Vector3[] focusPosition;

    public globalMenuItemScript[] menuItems;

    public focusLightScript _focus;

    [SerializeField] private int index;

    private const float INPUT_DELAY = 0.3f;

    private float delay;

    public bool isActivated;

    public GameObject elements;
    private Renderer _renderer;

    public nUtil.fadeClass2 rotrig;
    public bool CanInteract => mCanInteract;

    private float selectDelay;

    [SerializeField]
    private bool mCanInteract = true;
    private float mCanInteractAfterTime;

    public static bool guiDelay;


    void Start()
    {
        _renderer = GetComponent<Renderer>();

        delay = INPUT_DELAY;
        hide();
        updateGUI();        
    }

    public void hide()
    {
        // Every show and hide resets this timer, so Update blocks input for another 0.5 seconds
        // after each one.
        mCanInteractAfterTime = 0;
        mCanInteract = false;
        GetComponent<nUtil.fadeClass2>().hide(0f, true);
        rotrig.hide(0f, true);
        for (int i = 0; i < menuItems.Length; i++)
        {
            menuItems[i].hideElement();
        }
        isActivated = false;
    }
    
    public void hideImmediately()
    {
        mCanInteractAfterTime = 0;
        mCanInteract = false;
        GetComponent<nUtil.fadeClass2>().hideImmediately();
        rotrig.hideImmediately();
        for (int i = 0; i < menuItems.Length; i++)
        {
            menuItems[i].hideElementImmediately();
        }
        isActivated = false;
    }

    public void show()
    {
        mCanInteractAfterTime = 0;
        mCanInteract = false;
        elements.SetActive(true);
        rotrig.show(0f, true, 1f);
        GetComponent<nUtil.fadeClass2>().show(0f, true, 1f);
        for (int i = 0; i < menuItems.Length; i++)
        {
            menuItems[i].showElement();
        }
        updateGUI();
        isActivated = true;
    }



    void Update()
    {
        //Block operate for global menu initialization and scene transition
        if (!mCanInteract)
        {
            // Inputs are disabled every frame until the timer passes 0.5 seconds, then enabled
            // once.
            Singleton<Controls>.Instance.DisablePlayerInputs();
            mCanInteractAfterTime += Time.deltaTime;
            if(mCanInteractAfterTime > 0.5f)
            {
                mCanInteract = true;
                Singleton<Controls>.Instance.EnablePlayerInputs();
            }
        }

        if (delay > 0f)
        {
            // guiDelay is static, so all instances share it; it stays false while delay counts
            // down and turns true only when the delay is spent and the menu is active.
            guiDelay = false;
            delay -= Time.deltaTime;
            return;
        } 
        if (!isActivated)
        {
            return;
        }
        guiDelay = true;
    }

    public IEnumerator ShowUI(int currentIndex)
    {
        if (guiDelay)
        {
            // A request made while guiDelay is false is dropped, not queued; an accepted one
            // restarts the 0.3 second delay.
            index = currentIndex;
            delay = INPUT_DELAY;
            updateGUI();
        }

        yield return null;
    }

    private void updateGUI()
    {
        // index must name an entry of menuItems that has a first element; the loop runs to
        // MENU_COUNT, so menuItems needs at least that many items.
        _focus.setPosition(menuItems[index].elements[0].transform.position);

        for (int i = 0; i < MENU_COUNT; i++)
        {
            if (i == index)
            {
                menuItems[i].show();
            }
            else
            {
                menuItems[i].hide();
            }
        }
    }
}
