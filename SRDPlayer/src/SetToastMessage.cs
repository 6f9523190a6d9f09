/*
 * Shows the given string as the toast text in the assigned Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetToastMessage : MonoBehaviour
{
    [SerializeField] Text m_ToastMessage;

    public void SetToastMessageFn(string toastMessage)
    {
        m_ToastMessage.text = toastMessage;
    }

}
