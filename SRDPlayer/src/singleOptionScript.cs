/*
 * Exposes OnSelected, which receives an option index and branches on the values zero through
 * seven; indexes outside that range match no case.
 */
using UnityEngine.Rendering.HighDefinition;
using UnityEngine;
using UnityEngine.Rendering;
using SRD;
using SRDPlayer.Theme;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class singleOptionScript : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }

    public void OnSelected(int index)
    {
        switch (index)
        {
            case 0:
                break;
            case 1:
                break;
            case 2:
                break;
            case 3:
                break;
            case 4:
                break;
            case 5:
                break;
            case 6:
                break;
            case 7:
                break;
        }
    }
}
