/*
 * Exposes Application.Quit as a public method that UI events can call to close the player.
 */
using UnityEngine;

public class ApplicationManager : MonoBehaviour
{
    public void Quit() {
        Application.Quit();
    }
}
