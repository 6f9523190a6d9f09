/*
 * Shows at most one of three diorama toast objects at a time (loading, save-done or caution) and
 * hands the optional message text to the SetToastMessage component on the chosen object. Every
 * request first hides all three, so a new toast replaces whichever was showing. NONE, or any value
 * not listed, only hides them.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Localization = UnityEngine.Localization;

public class DioramaToastMessages : Singleton<DioramaToastMessages>
{
    public DioramaToast m_ActiveDioramaToast;

    [Header("Diorama Massages")]
    public GameObject m_DioramaLoadingToast;
    public GameObject m_DioramaSaveDoneToast;
    public GameObject m_DioramaCautionToast;

    public void EnableToastMessages(DioramaToast Toast, string message = null)
    {
        // Each listed case activates its toast before passing the message on, and null is
        // forwarded unchanged when no message is given.
        switch (Toast)
        {
            case DioramaToast.NONE:
                DisableAllToastMessages();
                return;

            case DioramaToast.Diorama_LOADING:
                EnableSingleToastMessage(m_DioramaLoadingToast);
                m_DioramaLoadingToast.GetComponent<SetToastMessage>().SetToastMessageFn(message);
                return;

            case DioramaToast.Diorama_SAVE:
                EnableSingleToastMessage(m_DioramaSaveDoneToast);
                m_DioramaSaveDoneToast.GetComponent<SetToastMessage>().SetToastMessageFn(message);
                return;

            case DioramaToast.Diorama_CAUTION:
                EnableSingleToastMessage(m_DioramaCautionToast);
                m_DioramaCautionToast.GetComponent<SetToastMessage>().SetToastMessageFn(message);
                return;

            default:
                DisableAllToastMessages();
                return;
        }
    }

    /// <summary>
    /// Disables all toast messages
    /// </summary>
    private void DisableAllToastMessages()
    {
        if (m_DioramaLoadingToast.activeSelf)
        {
            m_DioramaLoadingToast.SetActive(false);
        }

        if (m_DioramaSaveDoneToast.activeSelf)
        {
            m_DioramaSaveDoneToast.SetActive(false);
        }

        if (m_DioramaCautionToast.activeSelf)
        {
            m_DioramaCautionToast.SetActive(false);
        }
    }

    /// <summary>
    /// Hiding all three before activating the target keeps the one-toast rule even when the target
    /// was already active.
    /// </summary>
    private void EnableSingleToastMessage(GameObject toastMessageGO)
    {
        DisableAllToastMessages();
        toastMessageGO.SetActive(true);
    }
}
