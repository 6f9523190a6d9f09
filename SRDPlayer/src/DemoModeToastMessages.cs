/*
 * Shows the demo-mode toast picked by a DemoToast value, hiding the other toasts first so that
 * normally one is visible at a time; NONE only hides them. Only DEMOPLAY and DEMONAMESAVED pass
 * the optional message on to the toast's SetToastMessage component.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class DemoModeToastMessages : Singleton<DemoModeToastMessages>
{
    public DemoToast m_ActiveDemoToast;
    [Header("Toast Massages")]
    public GameObject m_CreateDemoToast;
    public GameObject m_DemoPlay;
    public GameObject m_DemoNameSaved;
    public GameObject m_ReorderDone;
    public GameObject m_DeleteDone;
    public GameObject m_ExitDemo;
    public GameObject m_demoDelete;

    /// <summary>
    /// Enum values without a case do nothing; message defaults to null and is ignored by the other
    /// cases.
    /// </summary>
    public void EnableToastMessages(DemoToast demoToast, string message = null)
    {
        switch (demoToast)
        {
            case DemoToast.NONE:
                DisableAllToastMessages();
                break;
            case DemoToast.CREATEDEMOTOAST:
                EnableSingleToastMessage(m_CreateDemoToast);
                break;
            case DemoToast.DEMOPLAY:
                EnableSingleToastMessage(m_DemoPlay);
                m_DemoPlay.GetComponent<SetToastMessage>().SetToastMessageFn(message);
                break;
            case DemoToast.DEMONAMESAVED:
                EnableSingleToastMessage(m_DemoNameSaved);
                m_DemoNameSaved.GetComponent<SetToastMessage>().SetToastMessageFn(message);
                break;
            case DemoToast.REORDERDONE:
                EnableSingleToastMessage(m_ReorderDone);
                break;
            case DemoToast.DELETEDONE:
                EnableSingleToastMessage(m_DeleteDone);
                break;
            case DemoToast.EXITDEMO:
                EnableSingleToastMessage(m_ExitDemo);
                break;
            case DemoToast.DEMODELETE:
                EnableSingleToastMessage(m_demoDelete);
                break;
        }
    }

    /// <summary>
    /// Hides five of the seven toasts; m_ExitDemo and m_demoDelete are not hidden here, so they
    /// stay as they are when another toast is shown.
    /// </summary>
    void DisableAllToastMessages()
    {
        if (m_CreateDemoToast.activeSelf)
        {
            m_CreateDemoToast.SetActive(false);
        }
        if (m_DemoPlay.activeSelf)
        {
            m_DemoPlay.SetActive(false);
        }
        if (m_DemoNameSaved.activeSelf)
        {
            m_DemoNameSaved.SetActive(false);
        }
        if (m_ReorderDone.activeSelf)
        {
            m_ReorderDone.SetActive(false);
        }
        if (m_DeleteDone.activeSelf)
        {
            m_DeleteDone.SetActive(false);
        }
    }
    void EnableSingleToastMessage(GameObject toastMessageGO)
    {
        DisableAllToastMessages();
        // Runs after DisableAllToastMessages, so the target toast ends up shown even if it was
        // just hidden.
        toastMessageGO.SetActive(true);
    }
}
