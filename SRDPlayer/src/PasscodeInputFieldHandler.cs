/*
 * Builds a numeric passcode from key presses and copies it into a TMP input field every frame.
 * ReadInput handles at most one key per frame: a digit from the top row or the keypad is appended
 * up to maxLength, and Backspace removes the last character. The text is written with
 * SetTextWithoutNotify, so the field's change listeners do not fire.
 */
using System.Linq;
using UnityEngine;
using TMPro;

[RequireComponent(typeof(TMP_InputField))]
public class PasscodeInputFieldHandler : MonoBehaviour
{
    TMP_InputField m_inputField;

    /// <summary>
    /// Holds the passcode digits; each frame the input field's text is overwritten from this value.
    /// </summary>
    public string text;
    [SerializeField]
    public int maxLength = 4;

    [SerializeField]
    public char asteriskChar = ' ';

    void Awake()
    {
        m_inputField = GetComponent<TMP_InputField>();
    }

    string ConvertTextToDot(string _text)
    {
        // Returns asteriskChar repeated once per character, e.g. "123" becomes three copies of it.
        return new string(_text.Select(x => asteriskChar).ToArray());
    }

    void Update()
    {
        ReadInput();
        m_inputField.SetTextWithoutNotify(text);
    }

    void ReadInput()
    {
        // Because of the else-if chain only the first matching key counts in a frame; pressing 1
        // and 2 together appends only '1'.
        if (Input.GetKeyDown(KeyCode.Alpha0) || Input.GetKeyDown(KeyCode.Keypad0))
        {
            AppendText('0');
        }

        else if (Input.GetKeyDown(KeyCode.Alpha1) || Input.GetKeyDown(KeyCode.Keypad1))
        {
            AppendText('1');
        }

        else if (Input.GetKeyDown(KeyCode.Alpha2) || Input.GetKeyDown(KeyCode.Keypad2))
        {
            AppendText('2');
        }

        else if (Input.GetKeyDown(KeyCode.Alpha3) ||  Input.GetKeyDown(KeyCode.Keypad3))
        {
            AppendText('3');
        }

        else if (Input.GetKeyDown(KeyCode.Alpha4) ||  Input.GetKeyDown(KeyCode.Keypad4))
        {
            AppendText('4');
        }

        else if (Input.GetKeyDown(KeyCode.Alpha5) ||  Input.GetKeyDown(KeyCode.Keypad5))
        {
            AppendText('5');
        }

        else if (Input.GetKeyDown(KeyCode.Alpha6) ||  Input.GetKeyDown(KeyCode.Keypad6))
        {
            AppendText('6');
        }

        else if (Input.GetKeyDown(KeyCode.Alpha7) ||  Input.GetKeyDown(KeyCode.Keypad7))
        {
            AppendText('7');
        }

        else if (Input.GetKeyDown(KeyCode.Alpha8) ||  Input.GetKeyDown(KeyCode.Keypad8))
        {
            AppendText('8');
        }
            
        else if (Input.GetKeyDown(KeyCode.Alpha9) ||  Input.GetKeyDown(KeyCode.Keypad9))
        {
            AppendText('9');
        }

        else if (Input.GetKeyDown(KeyCode.Backspace))
        {
            DeleteLastChar();
        }
    }

    void AppendText(char _number)
    {
        // Example: with maxLength 4 and text "1234", any further digits are ignored.
        if(text.Length >= maxLength)
            return;
        text += _number.ToString();
    }

    void DeleteLastChar()
    {
        // Backspace on empty text does nothing.
        if (text.Length > 0)
            text = text.Substring(0, text.Length - 1);
    }
}
