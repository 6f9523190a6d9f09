/*
 * Serializable pair of GameObjects, one for keyboard and one for controller.
 */
using UnityEngine;

[System.Serializable]
public class UIButtonPair 
{
    public GameObject keyboardUI;
    public GameObject controllerUI;
}
