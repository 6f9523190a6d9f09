/*
 * Gives the OK button the focus each time the dialog is shown; when it is hidden, clears the
 * selection and both buttons' highlights.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;

public class DeleteDialogBoxHandler : MonoBehaviour
{
    public TMP_Text deleteWarningText;

    public Button okButton;
    public Button cancelButton;

    public EventSystem m_EventSystem;

    public void OnEnable()
    {
        // Set the focus on the OK button
        GameController.Instance.m_EventSystem.SetSelectedGameObject(okButton.gameObject);

        GameController.Instance.m_EventSystem.firstSelectedGameObject = okButton.gameObject;

        okButton.Select();
        // Selects OK once more through a delayed Invoke, which runs on a later frame than the
        // direct Select above.
        Invoke("SelectAfterDelay", 0.001f);
    }

    void SelectAfterDelay()
    {
        okButton.Select();
    }

    public void OnDisable()
    {
        m_EventSystem.SetSelectedGameObject(null);

        okButton.gameObject.GetComponent<UI_Highlight>().DeHighlight();
        cancelButton.gameObject.GetComponent<UI_Highlight>().DeHighlight();
    }
}
