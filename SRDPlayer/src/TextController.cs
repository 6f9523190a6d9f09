/*
 * Applies the user's text settings to every Unity UI and TextMeshPro label in the loaded scenes,
 * including inactive ones. Start collects the labels once, centres them, sets each language's
 * first font, runs the localizers and syncs the dropdowns from SceneController. The dropdown
 * handlers then change language, font or colour, and write language and colour back to
 * SceneController. Only TextMeshPro labels get font, colour and size changes; legacy labels are
 * only centred.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TextController : MonoBehaviour
{
    public static TextController Instance { get; private set; }

    [Header("Text")]
    public TMP_Text[] m_TextsPro;
    public Text[] m_Texts;
    [Header("Fonts")]
    public TMP_FontAsset[] m_EnglishFonts;
    public TMP_FontAsset[] m_ChineseFonts;
    public TMP_FontAsset[] m_JapaneseFonts;
    public TMP_FontAsset[] m_FrenchFonts;
    public TMP_FontAsset[] m_SpanishFonts;

    [Header("Currect Color")]
    public Color currentColor;

    [Header("Colors")]
    public Color[] m_Colors;
    public int m_FontIndex;
    public int m_ColorIndex;

    [Header("DropDowns")]
    public TMP_Dropdown m_FontDropDown;
    public TMP_Dropdown m_ColorDropDown;
    public TMP_Dropdown m_LangDropdown;
    public Image ColorDropDownImage;

    private void Awake()
    {
        // A second instance removes only this component and leaves its GameObject alive.
        if (Instance != null && Instance != this)
        {
            Destroy(this);
            return;
        }
        Instance = this;
    }

    private void Start()
    {
        // This must run first, because every later step loops over the arrays it fills.
        FetchTexts();
        AdjustAlignment();
        SetLanguageFont();
        SetLanguage();
        // The dropdowns are set from SceneController so they show the stored choices.
        m_LangDropdown.value = (int)SceneController.Instance.language;
        m_ColorDropDown.value = (int)SceneController.Instance.currentTextColor;
        // ChangeTextColor reads m_ColorIndex, not currentColor, so this value does not pick the
        // colour applied next.
        currentColor = m_Colors[(int)SceneController.Instance.currentTextColor];
        ChangeTextColor();
    }

    private void AdjustAlignment()
    {
        foreach (var text in m_Texts)
        {
            text.alignment = TextAnchor.MiddleCenter;
        }

        foreach (var text in m_TextsPro)
        {
            text.alignment = TextAlignmentOptions.Center;
        }
    }

    private void SetLanguageFont()
    {
        // This always uses index 0, so a language change resets to that language's first font
        // while m_FontIndex keeps its old value. A language with no case leaves the fonts
        // unchanged.
        Language language = SceneController.Instance.language;
        switch (language)
        {
            case Language.English:
                foreach (var text in m_TextsPro)
                {
                    text.font = m_EnglishFonts[0];
                }
                break;

            case Language.Japanese:
                foreach (var text in m_TextsPro)
                {
                    text.font = m_JapaneseFonts[0];
                }
                break;

            case Language.French:
                foreach (var text in m_TextsPro)
                {
                    text.font = m_FrenchFonts[0];
                }
                break;

            case Language.Chinese:
                foreach (var text in m_TextsPro)
                {
                    text.font = m_ChineseFonts[0];
                }
                break;
            case Language.Spanish:
                foreach (var text in m_TextsPro)
                {
                    text.font = m_SpanishFonts[0];
                }
                break;
        }
    }

    private void Update()
    {
    }

    public void FetchTexts()
    {
        // Labels created after this call are not in the arrays until it runs again.
        m_TextsPro = FindObjectsOfType<TMP_Text>(true);
        m_Texts = FindObjectsOfType<Text>(true);
    }

    public void ChangeFont()
    {
        Language language = SceneController.Instance.language;
        switch (language)
        {
            case Language.English:
                foreach (var _text in m_TextsPro)
                {
                    // m_FontIndex must be valid for the current language's array, because each
                    // language has its own font list.
                    _text.font = m_EnglishFonts[m_FontIndex];
                }
                break;

            case Language.Japanese:
                foreach (var text in m_TextsPro)
                {
                    text.font = m_JapaneseFonts[m_FontIndex];
                }
                break;

            case Language.French:
                foreach (var text in m_TextsPro)
                {
                    text.font = m_FrenchFonts[m_FontIndex];
                }
                break;

            case Language.Chinese:
                foreach (var text in m_TextsPro)
                {
                    text.font = m_ChineseFonts[m_FontIndex];
                }
                break;
            case Language.Spanish:
                foreach (var text in m_TextsPro)
                {
                    text.font = m_SpanishFonts[m_FontIndex];
                }
                break;
        }
    }

    public void ChangeTextColor()
    {
        foreach (var _text in m_TextsPro)
        {
            _text.color = m_Colors[m_ColorIndex];
        }
    }

    public void OnFontChanged()
    {
        m_FontIndex = m_FontDropDown.value;
        ChangeFont();
    }

    public void OnColorChanged()
    {
        m_ColorIndex = m_ColorDropDown.value;
        ColorDropDownImage.color = m_Colors[m_ColorIndex];
        currentColor = m_Colors[m_ColorIndex];
        // The dropdown order must match the TextColor enum for this cast to work.
        SceneController.Instance.currentTextColor = (TextColor)m_ColorDropDown.value;
        ChangeTextColor();
    }

    public void IncreaseFontSize()
    {
        foreach (var text in m_TextsPro)
        {
            // The int cast truncates: 20 grows to 25, and 25 shrinks to 18, so an increase
            // followed by a decrease does not restore the size.
            text.fontSize = (int)(text.fontSize * 1.25f);
        }
    }

    public void DecreaseFontSize()
    {
        foreach (var text in m_TextsPro)
        {
            // Small sizes collapse here: 1 becomes 0, and no increase can raise 0 again.
            text.fontSize = (int)(text.fontSize * 0.75f);
        }
    }

    public void OnLanguageChanged()
    {
        // This assumes the dropdown options are in Language enum order.
        SceneController.Instance.language = (Language)m_LangDropdown.value;
        SetLanguageFont();
        SetLanguage();
    }

    public void SetLanguage()
    {
        foreach (var _text in m_TextsPro)
        {
            // Labels without a TextLocalizerUI keep their current text.
            TextLocalizerUI _localizer = _text.GetComponent<TextLocalizerUI>();
            if (_localizer != null)
                _localizer.SetLocalizedText();
        }
    }
}
