/*
 * Drives a four-digit passcode lock made of three entry panels (enter the current code, enter a
 * new code, retype the new code) plus a reset action, each chosen by MenuController's active menu
 * category. Digits arrive through NewInputButton or the PasscodeInputFieldHandler components on
 * the input fields. Every frame, Update re-runs OnInputFieldValueChanged, which moves the slot
 * highlight, swaps the Back/Delete labels, dims or lights the keypad, tracks the canExit flag and
 * checks a completed entry against the code stored in PlayerPrefs. A new code is staged under
 * "TempNewPassword" by OnEnterPressed and is only copied to "CurrentPassword" once the retyped
 * code matches it. Back presses read canExit to choose between leaving the panel and, for
 * controllers, deleting the last digit; Start must run before Update because every text property
 * reads through the handler references that Start fetches.
 */
using UnityEngine;
using TMPro;
using System.Collections.Generic;
using UnityEngine.UI;
using SRDPlayer.Utils;

public class KeylockController : Singleton<KeylockController>
{
    /// <summary>
    /// Last device seen by Update. Init seeds it with the current device, so the first frame does
    /// not trigger a guide refresh; OnCanvasActivate sets the guides instead.
    /// </summary>
    private ActiveInputDevice prevActiveInputDevice;
    /// <summary>
    /// Looked up in Init and used only by UpdateDeleteText to set the localized "Back" and "Delete"
    /// labels by key.
    /// </summary>
    private AddLocalization localization;

    [Header("Enter Current Password Canvas")]
    public TMP_InputField current_passwordInputField;
    public GameObject current_highlightImage;
    /// <summary>
    /// One label per input device for the same action. UpdateDeleteText writes all four at once,
    /// while UpdateKeylockGuide decides which device's guide group is visible.
    /// </summary>
    public TMP_Text current_deleteText_KB;
    public TMP_Text current_deleteText_PS;
    public TMP_Text current_deleteText_XBOX;
    public TMP_Text current_deleteText_SWITCH;
    /// <summary>
    /// Shown when a full four-digit entry differs from the stored code, and hidden 2.5 seconds
    /// later by DisableAfter.
    /// </summary>
    public GameObject _wrongPasswordText;
    [Space(10)]
    public GameObject current_KB_guide;
    public GameObject current_PS_guide;
    public GameObject current_XBOX_guide;
    public GameObject current_SWITCH_guide;

    [Header("New Password Canvas")]
    public TMP_InputField new_passwordInputField;
    public GameObject new_highlightImage;
    public TMP_Text new_deleteText_KB;
    public TMP_Text new_deleteText_PS;
    public TMP_Text new_deleteText_XBOX;
    public TMP_Text new_deleteText_SWITCH;
    [Space(10)]
    public GameObject new_KB_guide;
    public GameObject new_PS_guide;
    public GameObject new_XBOX_guide;
    public GameObject new_SWITCH_guide;

    /// <summary>
    /// Keypad digit sprites for the new-code panel. UpdateSpritesColor dims them to disableColor
    /// once four digits are entered, while the set-password sprites in the next list get the
    /// opposite treatment: lit at four digits and dimmed otherwise.
    /// </summary>
    public List<GameObject> numbersSpritesNewPassword;
    public List<GameObject> setPasswordSpritesNewPassword;
    /// <summary>
    /// Tint that UpdateSpritesColor applies to whichever sprite group is currently inactive, on
    /// both images and texts.
    /// </summary>
    public Color disableColor;

    [Header("Retype New Password Canvas")]
    public TMP_InputField retype_passwordInputField;
    public GameObject retype_highlightImage;
    public TMP_Text retype_deleteText_KB;
    public TMP_Text retype_deleteText_PS;
    public TMP_Text retype_deleteText_XBOX;
    public TMP_Text retype_deleteText_SWITCH;
    /// <summary>
    /// Shown when the retyped code differs from the staged one; DisableAfter hides it after 2.5
    /// seconds.
    /// </summary>
    public GameObject pwDoNotMatch_Text;
    [Space(10)]
    public GameObject retype_KB_guide;
    public GameObject retype_PS_guide;
    public GameObject retype_XBOX_guide;
    public GameObject retype_SWITCH_guide;

    public List<GameObject> numbersSpritesRetypePassword;
    public List<GameObject> setPasswordSpritesRetypePassword;



    [Header("Delete Password Canvas")]
    public TMP_InputField delete_passwordInputField;
    public GameObject delete_highlightImage;
    /// <summary>
    /// Unlike the three entry panels, this one has a single delete label and no device guides.
    /// UpdateDeleteText, UpdateHighlightPosition and UpdateKeylockGuide have no case for its
    /// category.
    /// </summary>
    public TMP_Text delete_deleteText;

    [Header("Bool to close panel")]
    public bool canExit = true;

    [Header("Toast Canvas")]
    public GameObject _passwordSetToast;
    public GameObject _passwordResetToast;

    /// <summary>
    /// PasscodeInputFieldHandler components found on the four input fields in Start. The text
    /// properties below read and write through these handlers, not through the TMP_InputField text.
    /// </summary>
    private PasscodeInputFieldHandler currentPasswordHandler, newPasswordHandler, retypePasswordHandler, deletePasswordHandler;

    [Header("Font")]
    [SerializeField]
    private TMP_FontAsset fontAsset;
    
    [Header("Pw Textbox")]
    public TMP_Text currentPasswordFieldText;
    public TMP_Text newPasswordFieldText;
    public TMP_Text retypePasswordFieldText;

    /// <summary>
    /// Each wrapper dereferences a handler, so it throws a NullReferenceException if used before
    /// Start has assigned that handler.
    /// </summary>
    private string currentPasswordInputFieldText {
        get
        {
            return currentPasswordHandler.text;
        }
        set
        {
            currentPasswordHandler.text = value;
        }
    }
    private string newPasswordInputFieldText { 
        get
        {
            return newPasswordHandler.text;
        }
        set 
        { 
            newPasswordHandler.text = value; 
        } 
    }
    private string retypePasswordInputFieldText { 
        get 
        { 
            return retypePasswordHandler.text;
        }
        set
        { 
            retypePasswordHandler.text = value;
        }
    }

    /// <summary>
    /// The delete field's text only takes part in the all-empty test of OnInputFieldValueChanged.
    /// It does not set canExit to false.
    /// </summary>
    private string deletePasswordInputFieldText
    {
        get
        {
            return deletePasswordHandler.text;
        }
        set
        {
            deletePasswordHandler.text = value;
        }
    }

    private void OnEnable()
    {
    }

    void Start()
    {
        // Each handler is fetched with GetComponent on the input field's own GameObject. This must
        // happen before Init and before the first Update, since both paths read the text
        // properties.
        currentPasswordHandler = current_passwordInputField.GetComponent<PasscodeInputFieldHandler>();
        newPasswordHandler = new_passwordInputField.GetComponent<PasscodeInputFieldHandler>();
        retypePasswordHandler = retype_passwordInputField.GetComponent<PasscodeInputFieldHandler>();
        deletePasswordHandler = delete_passwordInputField.GetComponent<PasscodeInputFieldHandler>();

        Init();
    }

    void Update()
    {
        // Controls' active device is polled every frame, but the guides are rebuilt only when it
        // changes, for example when the player switches from the keyboard to an Xbox pad.
        if (prevActiveInputDevice != Singleton<Controls>.Instance.activeInputDevice)
        {
            prevActiveInputDevice = Singleton<Controls>.Instance.activeInputDevice;
            UpdateKeylockGuide();
        }

        // Runs the full refresh and the password check every frame, not only after edits, so text
        // changed directly through the handlers is picked up without any event.
        OnInputFieldValueChanged();

        ForceFontChange();
    }

    void Init()
    {
        localization = FindObjectOfType<AddLocalization>();
        // Bullet character displayed in place of each masked digit on all four fields.
        current_passwordInputField.asteriskChar = '•';
        new_passwordInputField.asteriskChar = '•';
        retype_passwordInputField.asteriskChar = '•';
        delete_passwordInputField.asteriskChar = '•';

        // Starts hidden so the mismatch message appears only after a failed retype.
        pwDoNotMatch_Text.SetActive(false);

        // Only the three entry fields get the end-edit hook; the delete field keeps its default
        // behaviour. Each delegate captures its own field, so MyOnEndEdit knows which one to
        // reactivate.
        current_passwordInputField.onEndEdit.AddListener(delegate { MyOnEndEdit(current_passwordInputField); });
        new_passwordInputField.onEndEdit.AddListener(delegate { MyOnEndEdit(new_passwordInputField); });
        retype_passwordInputField.onEndEdit.AddListener(delegate { MyOnEndEdit(retype_passwordInputField); });

        prevActiveInputDevice = Singleton<Controls>.Instance.activeInputDevice;
    }



    /// <summary>
    /// An end-edit event arrives when the field stops editing. If Return went down in this same
    /// frame, the field is reactivated so focus stays on the entry box instead of dropping out
    /// after the key press.
    /// </summary>
    void MyOnEndEdit(TMP_InputField _inputFieldWeCareAbout)
    {
        if (Input.GetKeyDown(KeyCode.Return))
        {
            _inputFieldWeCareAbout.ActivateInputField();
        }
    }

    void ForceFontChange()
    {
        // Checked every frame. If any one of the three textboxes uses a different font, all three
        // are reassigned together so they never show mixed fonts.
        if (newPasswordFieldText.font != fontAsset || 
            retypePasswordFieldText.font != fontAsset ||
            currentPasswordFieldText.font != fontAsset)
        {
            newPasswordFieldText.font = fontAsset;
            retypePasswordFieldText.font = fontAsset;
            currentPasswordFieldText.font = fontAsset;
        }
    }

    /// <summary>
    /// Picks one guide per device for the panel that matches the active menu category. Categories
    /// without a case here, such as the delete panel, and devices not listed leave every guide
    /// untouched.
    /// </summary>
    void UpdateKeylockGuide()
    {
        ActiveInputDevice activeInputDevice = Singleton<Controls>.Instance.activeInputDevice;
        switch (activeInputDevice)
        {
            case ActiveInputDevice.KEYBOARD:
                // Nested switch: the outer switch chooses the device and the inner one chooses the
                // panel. Each inner case hides three guides and shows the one for that device.
                switch (Singleton<MenuController>.Instance.ActiveMenuCategory)
                {
                    case MenuCategory.PASSWORDMENU:
                        current_PS_guide.SetActive(false);
                        current_SWITCH_guide.SetActive(false);
                        current_XBOX_guide.SetActive(false);
                        current_KB_guide.SetActive(true);
                        break;
                    case MenuCategory.NEWPASSWORDMENU:
                        new_PS_guide.SetActive(false);
                        new_SWITCH_guide.SetActive(false);
                        new_XBOX_guide.SetActive(false);
                        new_KB_guide.SetActive(true);
                        break;
                    case MenuCategory.RETYPENEWPASSWORDMENU:
                        retype_PS_guide.SetActive(false);
                        retype_SWITCH_guide.SetActive(false);
                        retype_XBOX_guide.SetActive(false);
                        retype_KB_guide.SetActive(true);
                        break;
                }
                break;
            case ActiveInputDevice.PLAYSTATION:
                switch (Singleton<MenuController>.Instance.ActiveMenuCategory)
                {
                    case MenuCategory.PASSWORDMENU:
                        current_PS_guide.SetActive(true);
                        current_SWITCH_guide.SetActive(false);
                        current_XBOX_guide.SetActive(false);
                        current_KB_guide.SetActive(false);
                        break;
                    case MenuCategory.NEWPASSWORDMENU:
                        new_PS_guide.SetActive(true);
                        new_SWITCH_guide.SetActive(false);
                        new_XBOX_guide.SetActive(false);
                        new_KB_guide.SetActive(false);
                        break;
                    case MenuCategory.RETYPENEWPASSWORDMENU:
                        retype_PS_guide.SetActive(true);
                        retype_SWITCH_guide.SetActive(false);
                        retype_XBOX_guide.SetActive(false);
                        retype_KB_guide.SetActive(false);
                        break;
                }
                break;
            case ActiveInputDevice.XBOX:
                switch (Singleton<MenuController>.Instance.ActiveMenuCategory)
                {
                    case MenuCategory.PASSWORDMENU:
                        current_PS_guide.SetActive(false);
                        current_SWITCH_guide.SetActive(false);
                        current_XBOX_guide.SetActive(true);
                        current_KB_guide.SetActive(false);
                        break;
                    case MenuCategory.NEWPASSWORDMENU:
                        new_PS_guide.SetActive(false);
                        new_SWITCH_guide.SetActive(false);
                        new_XBOX_guide.SetActive(true);
                        new_KB_guide.SetActive(false);
                        break;
                    case MenuCategory.RETYPENEWPASSWORDMENU:
                        retype_PS_guide.SetActive(false);
                        retype_SWITCH_guide.SetActive(false);
                        retype_XBOX_guide.SetActive(true);
                        retype_KB_guide.SetActive(false);
                        break;
                }
                break;
            case ActiveInputDevice.SWITCH_PRO:
                switch (Singleton<MenuController>.Instance.ActiveMenuCategory)
                {
                    case MenuCategory.PASSWORDMENU:
                        current_PS_guide.SetActive(false);
                        current_SWITCH_guide.SetActive(true);
                        current_XBOX_guide.SetActive(false);
                        current_KB_guide.SetActive(false);
                        break;
                    case MenuCategory.NEWPASSWORDMENU:
                        new_PS_guide.SetActive(false);
                        new_SWITCH_guide.SetActive(true);
                        new_XBOX_guide.SetActive(false);
                        new_KB_guide.SetActive(false);
                        break;
                    case MenuCategory.RETYPENEWPASSWORDMENU:
                        retype_PS_guide.SetActive(false);
                        retype_SWITCH_guide.SetActive(true);
                        retype_XBOX_guide.SetActive(false);
                        retype_KB_guide.SetActive(false);
                        break;
                }
                break;
        }
    }

    public void OnInputFieldValueChanged()
    {
        // These three refresh the visuals from the current text before the flag and password logic
        // below can clear the field.
        UpdateHighlightPosition();
        UpdateDeleteText();
        UpdateSpritesColor();

        // Any digit in the current, new or retype field blocks navigation, so a back press deletes
        // (controller) or does nothing (keyboard) instead of leaving the panel.
        if(currentPasswordInputFieldText.Length > 0 || newPasswordInputFieldText.Length > 0 || retypePasswordInputFieldText.Length > 0)
        {
            canExit = false;
        }

        // All four fields, including delete, must be empty. The flag only flips back to true after
        // 0.05 seconds through Invoke, and because this runs every frame, a new delayed call is
        // queued on each frame the fields stay empty. As a result, the controller back press that
        // removes the final digit leaves canExit false and cannot also exit; a later press, after
        // the delay, can.
        if (currentPasswordInputFieldText.Length == 0 && newPasswordInputFieldText.Length == 0 && retypePasswordInputFieldText.Length == 0 && deletePasswordInputFieldText.Length == 0)
        {
            Invoke("afterDelayFlagSet", 0.05f);
        }

        if (Singleton<MenuController>.Instance.ActiveMenuCategory == MenuCategory.PASSWORDMENU)
        {
            // The check runs only once exactly four digits are present; shorter entries do nothing
            // here.
            if (currentPasswordInputFieldText.Length == 4)
            {
                // PlayerPrefs.GetString returns an empty string when the key is absent, so when no
                // code has been saved the length test below fails and any four digits are ignored.
                string pw = PlayerPrefs.GetString("CurrentPassword");
                if (pw.Length == 4)
                {
                    // Wrong code: the field is cleared and reselected, the error text is shown,
                    // and DisableAfter hides it 2.5 seconds later.
                    if (pw != currentPasswordInputFieldText)
                    {
                        Debug.LogError("Wrong password");
                        // Deactivate runs before Activate. The first empties the field, moves the
                        // highlight back to slot 0 and sets canExit, and the second refreshes the
                        // guide and puts focus back on the field.
                        OnCanvasDeactivate();
                        OnCanvasActivate();
                        _wrongPasswordText.SetActive(true);
                        Invoke("DisableAfter", 2.5f);                        
                    }
                    if (pw == currentPasswordInputFieldText)
                    {
                        Debug.LogError("Correct password");
                        // Correct code: the lock panel closes, the demo-play options menu opens,
                        // and every option entry is prepared before the list is shown.
                        Singleton<MenuController>.Instance.m_PasswordMenu.DeActivate();
                        Singleton<MenuController>.Instance.m_DemoPlayOptionsMenu.Activate(true);
                        

                        // Passing true includes inactive children, so entries hidden earlier are
                        // found and switched on as well.
                        OptionEnabler[] optionEnablers = Singleton<MenuController>.Instance.m_DemoPlayOptionsCommonList.GetComponentsInChildren<OptionEnabler>(true);

                        foreach (OptionEnabler optionEnabler in optionEnablers)
                        {
                            optionEnabler.gameObject.SetActive(true);

                            // Each entry is set to demo-play mode with preview off before
                            // EnableOrDisableOption applies those two flags.
                            optionEnabler.DemoPlayEnable = true;
                            optionEnabler.DemoPreviewEnable = false;
                            optionEnabler.EnableOrDisableOption();
                        }
                        // The list is shown only after every entry has been configured, and the
                        // demo-play action and size check run afterwards.
                        Singleton<MenuController>.Instance.m_DemoPlayOptionsCommonList.show();
                        Singleton<MenuController>.Instance.DemoPlayButtonAction();
                        Singleton<MenuController>.Instance.DemoOption.Sizecheck();

                    }
                }
            }
        }
    }

    /// <summary>
    /// Called by name through Invoke, 0.05 seconds after OnInputFieldValueChanged sees all four
    /// fields empty.
    /// </summary>
    void afterDelayFlagSet()
    {
        canExit = true;
    }

    /// <summary>
    /// Only the new and retype panels have keypad and set-password sprites; on any other category
    /// nothing is recoloured. The two groups swap roles: at four digits the digits are dimmed and
    /// the set-password sprites lit, and below four the reverse. Both images and texts under every
    /// listed object are tinted.
    /// </summary>
    void UpdateSpritesColor() 
    {
        if (Singleton<MenuController>.Instance.ActiveMenuCategory == MenuCategory.NEWPASSWORDMENU)
        {
            if (newPasswordInputFieldText.Length == 4)
            {
                foreach (GameObject numbersSprite in numbersSpritesNewPassword)
                {
                    Image[] _images = numbersSprite.GetComponentsInChildren<Image>();
                    if (_images != null)
                    {
                        foreach (Image _image in _images)
                        {
                            _image.color = disableColor;
                        }
                    }

                    TMP_Text[] _texts = numbersSprite.GetComponentsInChildren<TMP_Text>();
                    if (_texts != null)
                    {
                        foreach (TMP_Text _text in _texts)
                        {
                            _text.color = disableColor;
                        }
                    }
                }
                foreach (GameObject setPasswordSprite in setPasswordSpritesNewPassword)
                {
                    Image[] _images = setPasswordSprite.GetComponentsInChildren<Image>();
                    if (_images != null)
                    {
                        foreach (Image _image in _images)
                        {
                            _image.color = Color.white;
                        }
                    }

                    TMP_Text[] _texts = setPasswordSprite.GetComponentsInChildren<TMP_Text>();
                    if (_texts != null)
                    {
                        foreach (TMP_Text _text in _texts)
                        {
                            // 224/255 is about 0.878 on each channel, a light grey used for lit
                            // text, while lit images go to full white.
                            _text.color = new Color(224f / 255f, 224f / 255f, 224f / 255f, 1f);
                        }
                    }
                }
            }
            else
            {
                
                // Fewer than four digits, including an empty field: the keypad is lit and the
                // set-password button is dimmed.
                foreach (GameObject numbersSprite in numbersSpritesNewPassword)
                {
                    Image[] _images = numbersSprite.GetComponentsInChildren<Image>();
                    if (_images != null)
                    {
                        foreach (Image _image in _images)
                        {
                            _image.color = Color.white;
                        }
                    }

                    TMP_Text[] _texts = numbersSprite.GetComponentsInChildren<TMP_Text>();
                    if (_texts != null)
                    {
                        foreach (TMP_Text _text in _texts)
                        {
                            _text.color = new Color(224f / 255f, 224f / 255f, 224f / 255f, 1f);
                        }
                    }
                }
                foreach (GameObject setPasswordSprite in setPasswordSpritesNewPassword)
                {

                    Image[] _images = setPasswordSprite.GetComponentsInChildren<Image>();
                    if (_images != null)
                    {
                        foreach (Image _image in _images)
                        {
                            _image.color = disableColor;
                        }
                    }

                    TMP_Text[] _texts = setPasswordSprite.GetComponentsInChildren<TMP_Text>();
                    if (_texts != null)
                    {
                        foreach (TMP_Text _text in _texts)
                        {
                            _text.color = disableColor;
                        }
                    }
                }
            }
        }
        else if(Singleton<MenuController>.Instance.ActiveMenuCategory == MenuCategory.RETYPENEWPASSWORDMENU)
        {
            // Same rule as the new-code panel, applied to the retype lists and the retype field's
            // length.
            if (retypePasswordInputFieldText.Length == 4)
            {
                foreach (GameObject numbersSprite in numbersSpritesRetypePassword)
                {
                    Image[] _images = numbersSprite.GetComponentsInChildren<Image>();
                    if (_images != null)
                    {
                        foreach (Image _image in _images)
                        {
                            _image.color = disableColor;
                        }
                    }

                    TMP_Text[] _texts = numbersSprite.GetComponentsInChildren<TMP_Text>();
                    if (_texts != null)
                    {
                        foreach (TMP_Text _text in _texts)
                        {
                            _text.color = disableColor;
                        }
                    }
                }
                foreach (GameObject setPasswordSprite in setPasswordSpritesRetypePassword)
                {
                    Image[] _images = setPasswordSprite.GetComponentsInChildren<Image>();
                    if (_images != null)
                    {
                        foreach (Image _image in _images)
                        {
                            _image.color = Color.white;
                        }
                    }

                    TMP_Text[] _texts = setPasswordSprite.GetComponentsInChildren<TMP_Text>();
                    if (_texts != null)
                    {
                        foreach (TMP_Text _text in _texts)
                        {
                            _text.color = new Color(224f / 255f, 224f / 255f, 224f / 255f, 1f);
                        }
                    }
                }
            }
            else
            {
                foreach (GameObject numbersSprite in numbersSpritesRetypePassword)
                {
                    Image[] _images = numbersSprite.GetComponentsInChildren<Image>();
                    if (_images != null)
                    {
                        foreach (Image _image in _images)
                        {
                            _image.color = Color.white;
                        }
                    }

                    TMP_Text[] _texts = numbersSprite.GetComponentsInChildren<TMP_Text>();
                    if (_texts != null)
                    {
                        foreach (TMP_Text _text in _texts)
                        {
                            _text.color = new Color(224f / 255f, 224f / 255f, 224f / 255f, 1f);
                        }
                    }
                }
                foreach (GameObject setPasswordSprite in setPasswordSpritesRetypePassword)
                {

                    Image[] _images = setPasswordSprite.GetComponentsInChildren<Image>();
                    if (_images != null)
                    {
                        foreach (Image _image in _images)
                        {
                            _image.color = disableColor;
                        }
                    }

                    TMP_Text[] _texts = setPasswordSprite.GetComponentsInChildren<TMP_Text>();
                    if (_texts != null)
                    {
                        foreach (TMP_Text _text in _texts)
                        {
                            _text.color = disableColor;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Appends one button's number to the entry field of the active panel. Each case appends only
    /// while the field holds three characters or fewer, so a code tops out at four: "123" becomes
    /// "1234", and a fifth press returns early without any refresh. The new text is then copied
    /// into the handler, which the rest of the class reads.
    /// </summary>
    public void NewInputButton(int number)
    {
        TMP_InputField _inputField = null;

        switch (Singleton<MenuController>.Instance.ActiveMenuCategory)
        {
            case MenuCategory.PASSWORDMENU:
                _inputField = current_passwordInputField;
                // The length test uses the TMP_InputField text, while later logic reads the
                // handler text that the next lines keep equal to it.
                if (_inputField.text.Length > 3) return;
                _inputField.text += number.ToString();
                currentPasswordInputFieldText = _inputField.text;
                break;
            case MenuCategory.NEWPASSWORDMENU:
                _inputField = new_passwordInputField;
                if (_inputField.text.Length > 3) return;
                _inputField.text += number.ToString();
                newPasswordInputFieldText = _inputField.text;
                break;
            case MenuCategory.RETYPENEWPASSWORDMENU:
                _inputField = retype_passwordInputField;
                if (_inputField.text.Length > 3) return;
                _inputField.text += number.ToString();
                retypePasswordInputFieldText = _inputField.text;
                break;
        }
        // Null here means the active category is not one of the three entry panels, for example
        // the delete panel, so nothing was appended.
        if(_inputField == null)
        {
            return;
        }
        // Refreshes and checks the password right away, rather than waiting for the next Update.
        OnInputFieldValueChanged();
    }

    /// <summary>
    /// Moves the active panel's highlight box to the slot where the next digit will go.
    /// </summary>
    void UpdateHighlightPosition()
    {
        MenuCategory active = Singleton<MenuController>.Instance.ActiveMenuCategory;
        switch (active)
        {
            case MenuCategory.PASSWORDMENU:
                int _currentPasswordInputFieldTextLength_current = currentPasswordInputFieldText.Length;
                if (_currentPasswordInputFieldTextLength_current > 3)
                {
                    _currentPasswordInputFieldTextLength_current = 3;
                }
                Vector3 _tempCurrent = current_highlightImage.GetComponent<RectTransform>().localPosition;
                // x = 2148 + 212 × slot, with the slot clamped to 3 so a full four-digit code
                // keeps the highlight on the last box. For example, 0 digits gives 2148, 2 digits
                // give 2572, and 4 digits give 2784; y and z are kept.
                current_highlightImage.GetComponent<RectTransform>().localPosition = new Vector3(2148f + (212f * _currentPasswordInputFieldTextLength_current), _tempCurrent.y, _tempCurrent.z);
                break;
            case MenuCategory.NEWPASSWORDMENU:
                int _newPasswordInputFieldTextLength = newPasswordInputFieldText.Length;
                if (_newPasswordInputFieldTextLength > 3)
                {
                    _newPasswordInputFieldTextLength = 3;
                }
                Vector3 _tempNew = new_highlightImage.GetComponent<RectTransform>().localPosition;
                new_highlightImage.GetComponent<RectTransform>().localPosition = new Vector3(2148f + (212f * _newPasswordInputFieldTextLength), _tempNew.y, _tempNew.z);
                break;
            case MenuCategory.RETYPENEWPASSWORDMENU:
                int _retypeNewPasswordInputFieldTextLength = retypePasswordInputFieldText.Length;
                if (_retypeNewPasswordInputFieldTextLength > 3)
                {
                    _retypeNewPasswordInputFieldTextLength = 3;
                }
                Vector3 _tempRetype = retype_highlightImage.GetComponent<RectTransform>().localPosition;
                retype_highlightImage.GetComponent<RectTransform>().localPosition = new Vector3(2148f + (212f * _retypeNewPasswordInputFieldTextLength), _tempRetype.y, _tempRetype.z);
                break;
        }
    }

    /// <summary>
    /// An empty field shows the "Back" key and any digit shows "Delete". The key is passed to the
    /// localization helper for all four device labels of the active panel, visible or not.
    /// </summary>
    void UpdateDeleteText()
    {
        switch (Singleton<MenuController>.Instance.ActiveMenuCategory)
        {
            case MenuCategory.PASSWORDMENU:
                // Length can't be negative, so this branch means an empty field and the else-if
                // below covers every other case.
                if (currentPasswordInputFieldText.Length <= 0)
                {
                    localization.setTextPropertiesTmpText(current_deleteText_KB, "Back");
                    localization.setTextPropertiesTmpText(current_deleteText_PS, "Back");
                    localization.setTextPropertiesTmpText(current_deleteText_XBOX, "Back");
                    localization.setTextPropertiesTmpText(current_deleteText_SWITCH, "Back");
                }
                else if (currentPasswordInputFieldText.Length > 0)
                {
                    localization.setTextPropertiesTmpText(current_deleteText_KB, "Delete");
                    localization.setTextPropertiesTmpText(current_deleteText_PS, "Delete");
                    localization.setTextPropertiesTmpText(current_deleteText_XBOX, "Delete");
                    localization.setTextPropertiesTmpText(current_deleteText_SWITCH, "Delete");
                }
                break;
            case MenuCategory.NEWPASSWORDMENU:
                if (newPasswordInputFieldText.Length <= 0)
                {
                    localization.setTextPropertiesTmpText(new_deleteText_KB, "Back");
                    localization.setTextPropertiesTmpText(new_deleteText_PS, "Back");
                    localization.setTextPropertiesTmpText(new_deleteText_XBOX, "Back");
                    localization.setTextPropertiesTmpText(new_deleteText_SWITCH, "Back");
                }
                else if (newPasswordInputFieldText.Length > 0)
                {
                    localization.setTextPropertiesTmpText(new_deleteText_KB, "Delete");
                    localization.setTextPropertiesTmpText(new_deleteText_PS, "Delete");
                    localization.setTextPropertiesTmpText(new_deleteText_XBOX, "Delete");
                    localization.setTextPropertiesTmpText(new_deleteText_SWITCH, "Delete");
                }
                break;
            case MenuCategory.RETYPENEWPASSWORDMENU:
                if (retypePasswordInputFieldText.Length <= 0)
                {
                    localization.setTextPropertiesTmpText(retype_deleteText_KB, "Back");
                    localization.setTextPropertiesTmpText(retype_deleteText_PS, "Back");
                    localization.setTextPropertiesTmpText(retype_deleteText_XBOX, "Back");
                    localization.setTextPropertiesTmpText(retype_deleteText_SWITCH, "Back");
                }
                else if (retypePasswordInputFieldText.Length > 0)
                {
                    localization.setTextPropertiesTmpText(retype_deleteText_KB, "Delete");
                    localization.setTextPropertiesTmpText(retype_deleteText_PS, "Delete");
                    localization.setTextPropertiesTmpText(retype_deleteText_XBOX, "Delete");
                    localization.setTextPropertiesTmpText(retype_deleteText_SWITCH, "Delete");
                }
                break;
        }
    }

    /// <summary>
    /// Navigates only while canExit is true; with digits entered, a keyboard back press does
    /// nothing here. The password panel returns to demo play and resumes it, the new-code panel
    /// returns to settings, and the retype panel steps back to the new-code panel.
    /// </summary>
    public void OnKeyboardBackButtonPresed()
    {
        switch (Singleton<MenuController>.Instance.ActiveMenuCategory)
        {
            case MenuCategory.PASSWORDMENU:
                if(canExit)
                {
                    Singleton<MenuController>.Instance.m_PasswordMenu.DeActivate();
                    Singleton<MenuController>.Instance.m_DemoPlay.Activate(true);
                    Singleton<DemoPlay>.Instance.ResumeDemoPlay();
                }
                break;
            case MenuCategory.NEWPASSWORDMENU:
                if (canExit)
                {
                    Singleton<MenuController>.Instance.m_NewPasswordMenu.DeActivate();
                    Singleton<MenuController>.Instance.GoToSettingsMenu();
                }
                break;
            case MenuCategory.RETYPENEWPASSWORDMENU:
                if (canExit)
                {
                    Singleton<MenuController>.Instance.m_RetypeNewPasswordMenu.DeActivate();
                    Singleton<MenuController>.Instance.GoToNewPasswordMenu();
                }
                break;
        }
    }

    /// <summary>
    /// Same navigation as the keyboard handler, but while canExit is false it removes the last
    /// digit of the active field, for example "123" becomes "12". After the final digit goes,
    /// canExit stays false until afterDelayFlagSet runs, so only a later press can exit.
    /// </summary>
    public void OnControllerBackButtonPresed()
    {
        switch (Singleton<MenuController>.Instance.ActiveMenuCategory)
        {
            case MenuCategory.PASSWORDMENU:
                if (canExit)
                {
                    Singleton<MenuController>.Instance.m_PasswordMenu.DeActivate();
                    Singleton<MenuController>.Instance.m_DemoPlay.Activate(true);
                    Singleton<DemoPlay>.Instance.ResumeDemoPlay();
                }
                else
                {
                    // The length guard matters because Remove at index -1 on an empty string would
                    // throw an ArgumentOutOfRangeException.
                    if (currentPasswordInputFieldText.Length > 0) currentPasswordInputFieldText = currentPasswordInputFieldText.Remove(currentPasswordInputFieldText.Length - 1, 1);
                }
                break;
            case MenuCategory.NEWPASSWORDMENU:
                if (canExit)
                {
                    Singleton<MenuController>.Instance.m_NewPasswordMenu.DeActivate();
                    Singleton<MenuController>.Instance.GoToSettingsMenu();
                }
                else
                {
                    if (newPasswordInputFieldText.Length > 0) newPasswordInputFieldText = newPasswordInputFieldText.Remove(newPasswordInputFieldText.Length - 1, 1);
                }
                break;
            case MenuCategory.RETYPENEWPASSWORDMENU:
                if (canExit)
                {
                    Singleton<MenuController>.Instance.m_RetypeNewPasswordMenu.DeActivate();
                    Singleton<MenuController>.Instance.GoToNewPasswordMenu();
                }
                else
                {
                    if (retypePasswordInputFieldText.Length > 0) retypePasswordInputFieldText = retypePasswordInputFieldText.Remove(retypePasswordInputFieldText.Length - 1, 1);
                }
                break;
        }
    }

    /// <summary>
    /// Submit handler for the two set-code panels. The current-code panel has no case here because
    /// OnInputFieldValueChanged checks it automatically, and entries shorter than four digits are
    /// ignored.
    /// </summary>
    public void OnEnterPressed()
    {
        switch (Singleton<MenuController>.Instance.ActiveMenuCategory)
        {
            case MenuCategory.NEWPASSWORDMENU:
                if (newPasswordInputFieldText.Length == 4)
                {
                    // Stages the first entry in PlayerPrefs until the retype panel confirms it;
                    // the stored current code is untouched at this point.
                    PlayerPrefs.SetString("TempNewPassword", newPasswordInputFieldText);
                    Singleton<MenuController>.Instance.m_NewPasswordMenu.DeActivate();
                    Singleton<MenuController>.Instance.m_RetypeNewPasswordMenu.Activate(false);
                }
                break;
            case MenuCategory.RETYPENEWPASSWORDMENU:
                if (retypePasswordInputFieldText.Length == 4)
                {
                    // Compares the retyped code with the staged one read back from PlayerPrefs.
                    string tempPW = PlayerPrefs.GetString("TempNewPassword");
                    if (retypePasswordInputFieldText == tempPW)
                    {
                        // Match: the staged code becomes the current code and the staged value is
                        // cleared. The panel then returns to settings, shows the set toast and, if
                        // a SettingsPanelController exists in the scene, tells it a password was
                        // set.
                        PlayerPrefs.SetString("CurrentPassword", tempPW);
                        Debug.LogError("Password changed");
                        PlayerPrefs.SetString("TempNewPassword", null);
                        Singleton<MenuController>.Instance.m_RetypeNewPasswordMenu.DeActivate();
                        Singleton<MenuController>.Instance.GoToSettingsMenu();
                        _passwordSetToast.SetActive(true);
                        if (FindObjectOfType<SettingsPanelController>())
                        {
                            FindObjectOfType<SettingsPanelController>().PasswordSet();
                        }
                    }
                    else if(retypePasswordInputFieldText != tempPW)
                    {
                        // Mismatch: only the retype field is cleared. The staged code stays, so
                        // the player can retry the retype without entering the new code again.
                        Debug.LogError("Password do not match try again");
                        // Same clear-then-reactivate pair as for a wrong current code, which
                        // empties the retype field, moves its highlight to the first slot and
                        // refocuses it.
                        OnCanvasDeactivate();
                        OnCanvasActivate();
                        pwDoNotMatch_Text.SetActive(true);
                        Invoke("DisableAfter", 2.5f);
                    }

                }
                break;
        }
    }

    /// <summary>
    /// Shared timer target for both error texts. It hides both, whichever one was shown.
    /// </summary>
    void DisableAfter()
    {
        pwDoNotMatch_Text.SetActive(false);
        _wrongPasswordText.SetActive(false);
    }

    /// <summary>
    /// Clears the stored code, closes the delete panel for settings, shows the reset toast and, if
    /// a SettingsPanelController is present, tells it the password was reset.
    /// </summary>
    public void OnResetPasswordButtonPressed()
    {
        PlayerPrefs.SetString("CurrentPassword", null);
        Debug.LogError("Password deleted successfully");
        Singleton<MenuController>.Instance.m_DeletePasswordMenu.DeActivate();
        Singleton<MenuController>.Instance.GoToSettingsMenu();
        _passwordResetToast.SetActive(true);
        if (FindObjectOfType<SettingsPanelController>())
        {
            FindObjectOfType<SettingsPanelController>().PasswordReset();
        }
    }

    /// <summary>
    /// Leaves the delete panel for settings without touching the stored code.
    /// </summary>
    public void OnCancelResetPasswordButtonPressed()
    {

        Singleton<MenuController>.Instance.m_DeletePasswordMenu.DeActivate();
        Singleton<MenuController>.Instance.GoToSettingsMenu();

    }

    /// <summary>
    /// Sets canExit to true, then empties only the active panel's field and moves its highlight
    /// back to the first slot at x 2148, the same position UpdateHighlightPosition gives for zero
    /// digits. The other two entry fields keep their text.
    /// </summary>
    public void OnCanvasDeactivate()
    {
        canExit = true;
        switch (Singleton<MenuController>.Instance.ActiveMenuCategory)
        {
            case MenuCategory.PASSWORDMENU:
                currentPasswordInputFieldText = "";
                Vector3 _tempCurrent = current_highlightImage.GetComponent<RectTransform>().localPosition;
                current_highlightImage.GetComponent<RectTransform>().localPosition = new Vector3(2148f, _tempCurrent.y, _tempCurrent.z);
                break;
            case MenuCategory.NEWPASSWORDMENU:
                newPasswordInputFieldText = "";
                Vector3 _tempNew = new_highlightImage.GetComponent<RectTransform>().localPosition;
                new_highlightImage.GetComponent<RectTransform>().localPosition = new Vector3(2148f, _tempNew.y, _tempNew.z);
                break;
            case MenuCategory.RETYPENEWPASSWORDMENU:
                retypePasswordInputFieldText = "";
                Vector3 _tempRetype = retype_highlightImage.GetComponent<RectTransform>().localPosition;
                retype_highlightImage.GetComponent<RectTransform>().localPosition = new Vector3(2148f, _tempRetype.y, _tempRetype.z);
                break;
        }
    }

    /// <summary>
    /// Sets canExit to true, shows the guide for the current device and gives focus to the active
    /// panel's field, so typed digits go straight into it. Select comes before ActivateInputField
    /// for each of the three entry panels.
    /// </summary>
    public void OnCanvasActivate()
    {
        canExit = true;
        UpdateKeylockGuide();

        switch (Singleton<MenuController>.Instance.ActiveMenuCategory)
        {
            case MenuCategory.PASSWORDMENU:
                current_passwordInputField.Select();
                current_passwordInputField.ActivateInputField();
                break;
            case MenuCategory.NEWPASSWORDMENU:
                new_passwordInputField.Select();
                new_passwordInputField.ActivateInputField();
                break;
            case MenuCategory.RETYPENEWPASSWORDMENU:
                retype_passwordInputField.Select();
                retype_passwordInputField.ActivateInputField();
                break;
        }
    }
}
