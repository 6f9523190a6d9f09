/*
 * Shows or hides a single scale-size toast object and sets its text, so at most this one toast is
 * visible; NONE or any unlisted value hides it.
 */
using UnityEngine;

public class ScaleSizeToastMessages : Singleton<ScaleSizeToastMessages>
{
    public ScaleSizeToast m_ActiveScaleToast;
    [Header("Real Scale Massages")]
    public GameObject m_ScaleSizeToast;
    /// <summary>
    /// VALUE and SELECT_MODEL both show the same toast object with the given text; any other value
    /// hides it.
    /// </summary>
    public void EnableToastMessages(ScaleSizeToast Toast, string message = null)
    {
        switch (Toast)
        {

            case ScaleSizeToast.NONE:
                DisableAllToastMessages();
                break;


            case ScaleSizeToast.VALUE:
                EnableSingleToastMessage(m_ScaleSizeToast);
                // message defaults to null when the caller omits it and is passed through
                // unchanged after the toast is activated.
                m_ScaleSizeToast.GetComponent<SetToastMessage>().SetToastMessageFn(message);
                break;

            case ScaleSizeToast.SELECT_MODEL:
                EnableSingleToastMessage(m_ScaleSizeToast);
                m_ScaleSizeToast.GetComponent<SetToastMessage>().SetToastMessageFn(message);
                break;
            default:
                DisableAllToastMessages();
                break;
        }
    }

    void DisableAllToastMessages()
    {
        // activeSelf reads the object's own flag, so the toast is switched off even while a parent
        // is inactive.
        if (m_ScaleSizeToast.activeSelf)
        {
            m_ScaleSizeToast.SetActive(false);
        }
    }

    void EnableSingleToastMessage(GameObject toastMessageGO)
    {
        // An already visible toast is switched off and on again, which runs its components'
        // OnDisable and OnEnable.
        DisableAllToastMessages();
        toastMessageGO.SetActive(true);
    }
}
