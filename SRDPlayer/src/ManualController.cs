/*
 * Shows a PDF manual in one language and lets the player pick that language from a panel of
 * toggles. The language index comes from saved settings: the manual-specific choice, or the
 * general language when that choice is -1. Update keeps the viewer's file in line with that index
 * every frame, and a settings change reloads it through a coroutine that hides the content for a
 * few frames. Page and scroll input from Controls is ignored while the selection panel is open.
 * Start and OnDestroy subscribe and unsubscribe the same handlers in pairs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Paroxe.PdfRenderer;
using SRDPlayer.SRDSettings;
using UnityEngine;
using UnityEngine.UI;

public class ManualController : MonoBehaviour
{
    [SerializeField] private CanvasGroup m_canvasGroup;

    /// <summary>
    /// Multiplier on scroll input; ScrollPage combines it with the viewer's sensitivity and the
    /// frame time.
    /// </summary>
    [SerializeField] private float m_scrollSpeed = 0.01f;
    [SerializeField] private PDFViewer m_pdfViewer;
    /// <summary>
    /// One PDF path per language index; every lookup clamps the index to this array's range, so an
    /// out-of-range language falls back to the first or last entry.
    /// </summary>
    [SerializeField] private string[] m_pdfPaths;
    private Menu m_menu;

    private Scrollbar m_scrollbar;
    private float m_scrollTo = 1;

    //Language selection panel
    [Header("Language selection screen")]
    [SerializeField] GameObject m_languageSelectionPanel;
    [SerializeField] Toggle[] m_languageToggles;

    [SerializeField] Button m_cancelButton;
    [SerializeField] Button m_submitButton;



    /// <summary>
    /// Example: manualLanguage -1 with languageToUse 2 gives 2; manualLanguage 0 gives 0 whatever
    /// languageToUse is.
    /// </summary>
    private int m_manualLanguage => SettingsPanelController.settings.language.manualLanguage == -1 ? SettingsPanelController.settings.language.languageToUse : SettingsPanelController.settings.language.manualLanguage;

    private void Awake()
    {
        m_menu = GetComponent<Menu>();
        ScrollRect _scrollRect = m_pdfViewer.gameObject.GetComponentInChildren<ScrollRect>();
        m_scrollbar = _scrollRect.verticalScrollbar;

        SettingsPanelController.OnSettingsUpdated += SettingsUpdated;
    }

    private void Start()
    {
        m_menu.m_OnActivateEvent.AddListener(MenuActivated);
        m_menu.m_OnDeactivateEvent.AddListener(MenuDeactivated);

        Controls.OnPageNext += LoadNextPage;
        Controls.OnPagePrev += LoadPrevPage;
        Controls.OnPageScroll +=  ScrollPage;

        m_cancelButton.onClick.AddListener(ClickedCancelButton);
        m_submitButton.onClick.AddListener(ClickedSubmitButton);
    }

    private void OnDestroy()
    {
        m_menu.m_OnActivateEvent.RemoveListener(MenuActivated);
        m_menu.m_OnDeactivateEvent.RemoveListener(MenuDeactivated);

        SettingsPanelController.OnSettingsUpdated -= SettingsUpdated;

        Controls.OnPageNext -= LoadNextPage;
        Controls.OnPagePrev -= LoadPrevPage;
        Controls.OnPageScroll -= ScrollPage;
    }

    private void MenuActivated()
    {
        // -------Show panel----------
        m_languageSelectionPanel.SetActive(true);

        //Select the language that is in the savegame data
        for (int i = 0; i < m_languageToggles.Length; i++)
        {
            // Toggle names must start with a one-based number before the first underscore, e.g.
            // "3_..." maps to index 2; a name without a leading integer makes int.Parse throw.
            int index = int.Parse(m_languageToggles[i].name.Split('_')[0]) -1;
            if (index == m_manualLanguage)
            {
                m_languageToggles[i].isOn = true;
                break;
            }
        }

        // Moves UI navigation focus to the submit button so controller input lands on the panel.
        GameController.Instance.m_EventSystem.SetSelectedGameObject(m_submitButton.gameObject);
        GameController.Instance.m_EventSystem.firstSelectedGameObject = m_submitButton.gameObject;

        m_cancelButton.GetComponent<UI_Highlight>().DeHighlight();
        m_submitButton.GetComponent<UI_Highlight>().Highlight();
    }

    private void MenuDeactivated()
    {
        // -------Hide panel----------
        m_languageSelectionPanel.SetActive(false);
    }

    private void ClickedCancelButton()
    {
        // -------Hide panel----------
        m_languageSelectionPanel.SetActive(false);
    }

    private void ClickedSubmitButton()
    {
        // Stays 0 if no toggle is on, so the first language is saved in that case.
        int _selectedLanguage = 0;

        for (int i = 0; i < m_languageToggles.Length; i++)
        {
            if (m_languageToggles[i].isOn)
            {
                _selectedLanguage = int.Parse(m_languageToggles[i].name.Split('_')[0]) - 1;
                break;
            }
        }

        // -------Hide Panel----------
        Singleton<SettingsPanelController>.Instance.SaveManualLanguage(_selectedLanguage);
        m_languageSelectionPanel.SetActive(false);

        // -------------Reload the manual-------------
        m_pdfViewer.gameObject.SetActive(false);
        // Disabling and then re-enabling the viewer's object makes it reload the document.
        m_pdfViewer.gameObject.SetActive(true);
    }

    private void Update()
    {
        // Runs every frame, so any change to the saved language is picked up even without an
        // event; the name is assigned only when it differs, so an unchanged file is not reloaded.
        int _manualLanguageClamped = Mathf.Clamp(m_manualLanguage, 0, m_pdfPaths.Length - 1);
        if (m_pdfViewer.FileName != m_pdfPaths[_manualLanguageClamped]) m_pdfViewer.FileName = m_pdfPaths[_manualLanguageClamped];
    }

    public void SettingsUpdated(UserSettings _settings)
    {
        int _manualLanguageClamped = Mathf.Clamp(m_manualLanguage, 0, m_pdfPaths.Length - 1);
        StartCoroutine(ILoadManual(m_pdfPaths[_manualLanguageClamped]));
    }

    /// <summary>
    /// Waits a frame, sets the file, hides the content with alpha 0 and shows the first child
    /// object. It then sets the file again one frame later and restores alpha and hides that child
    /// after one more frame.
    /// </summary>
    private IEnumerator ILoadManual(string _path)
    {
        yield return null;
        m_pdfViewer.FileName = _path;
        m_canvasGroup.alpha = 0;

        transform.GetChild(0).gameObject.SetActive(true);

        yield return null;
        m_pdfViewer.FileName = _path;
        yield return null;

        m_canvasGroup.alpha = 1;
        transform.GetChild(0).gameObject.SetActive(false);
    }

    private void LoadNextPage()
    {
        if (m_languageSelectionPanel.activeSelf) return;

        m_pdfViewer.GoToNextPage();
    }

    private void LoadPrevPage()
    {
        if (m_languageSelectionPanel.activeSelf) return;

        m_pdfViewer.GoToPreviousPage();
    }

    private void ScrollPage(float _scrollDirection)
    {
        if (m_languageSelectionPanel.activeSelf) return;

        // Example: direction 1, sensitivity 100, deltaTime 0.016 and speed 0.01 give a step of
        // 0.016 added to the scrollbar value.
        float _scrollDirectionStep = _scrollDirection * m_pdfViewer.ScrollSensitivity * Time.deltaTime * m_scrollSpeed;
        m_scrollTo = m_scrollbar.value + _scrollDirectionStep;
        m_scrollbar.value = m_scrollTo;
    }
}
