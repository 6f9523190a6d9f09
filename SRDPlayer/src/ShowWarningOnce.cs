/*
 * Hides its own object on request and clears stayActive, which nothing here sets back to true.
 */
using UnityEngine;

public class ShowWarningOnce : MonoBehaviour
{
    public bool stayActive = true;
    
    public void DisableMenu()
    {
        if(this.gameObject.activeSelf)
        {
            stayActive = false;
            this.gameObject.SetActive(false);
        }
    }
}
