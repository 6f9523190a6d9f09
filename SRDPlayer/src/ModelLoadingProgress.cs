/*
 * Shows a loading overlay with a progress bar and a localized label followed by animated dots and
 * a percentage. Callers write progress, and each frame Update eases a displayed value toward it.
 * That value is drawn on whichever of two canvases, with or without a cancel button, is in use.
 * Show picks the canvas from the last menu category and resets both values; Hide turns the object
 * off and re-enables player inputs.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI; 
using UnityEngine.Localization;

public class ModelLoadingProgress : MonoBehaviour
{
    [Header("Without Cancel Button")]
    [SerializeField] private GameObject LoadingCanvas;
    [SerializeField] private TMP_Text loadingText;
    [SerializeField] private Image m_progressBar;

    [Header("With Cancel Button")]
    [SerializeField] private GameObject LoadingCanvasWithCancelButton;
    [SerializeField] private TMP_Text WithCancel_loadingText;
    [SerializeField] private Button CancelButton;
    [SerializeField] private Image m_WithCancel_progressBar;

    /// <summary>
    /// Target value in the range 0 to 1, set from outside. m_progress is the smoothed copy drawn on
    /// screen.
    /// </summary>
    public float progress;

    [SerializeField] private float lerpSmoothness = 10.0f;
    private float m_progress;

    private float elapsedTime;
    private string LoadingDot = "";

    private string LOADING_KEY = "Loading_Progress";

    private UnityEngine.Localization.LocalizedString m_loadingProgressLocalizedString;
    private UnityEngine.Localization.LocalizedString loadingProgressLocalizedString
    {
        get
        {
            // Created on first use from the table name and key, then reused.
            m_loadingProgressLocalizedString ??= new UnityEngine.Localization.LocalizedString("SRDPlayerLocals", LOADING_KEY);
            return m_loadingProgressLocalizedString;
        }
    }
    private void Update()
    {
        UpdateProgress();
    }

    private void UpdateProgress()
    { 
        // Mathf.Lerp clamps its factor to the range 0 to 1. At 60 fps the factor is 0.0167 × 10 ≈
        // 0.17, so each frame closes about 17% of the remaining gap.
        m_progress = Mathf.Lerp(m_progress, progress, Time.deltaTime * lerpSmoothness);

        UpdateLoadingDots();

        if(LoadingCanvas.activeInHierarchy)
        {
            m_progressBar.fillAmount = m_progress;
            // A displayed value of 0.456 rounds to 46 and shows as the localized label, the
            // current dots and 46%.
            SetLoadingText(loadingText, LoadingDot + Mathf.Round(m_progress * 100.0f).ToString() + "%");
        }
        else 
        {
            m_WithCancel_progressBar.fillAmount = m_progress;
            SetLoadingText(WithCancel_loadingText, LoadingDot + Mathf.Round(m_progress * 100.0f).ToString() + "%");
        }
    }

    private void UpdateLoadingDots()
    {
        elapsedTime += Time.deltaTime;

        // Steps through four dot strings every 0.75 s over a 3 s cycle. The strings are padded to
        // the same length, so the percentage does not shift.
        if(elapsedTime < 0.75f)
        {
            LoadingDot = "    ";
        }
        else if (elapsedTime >= 0.75f && elapsedTime < 1.5f)
        {
            LoadingDot = ".   ";
        }
        else if (elapsedTime >= 1.5f && elapsedTime < 2.25f)
        {
            LoadingDot = "..  ";
        }
        else if (elapsedTime >= 2.25f && elapsedTime < 3.0f)
        {
            LoadingDot = "... ";
        }
        else if (elapsedTime > 3.0f)
        {
            elapsedTime = 0.0f;
        }
    }

    private void SetLoadingText(TMP_Text _text, string _percentage)
    {
        _text.text = loadingProgressLocalizedString.GetLocalizedString() + " " + _percentage;
    }

    public void Show()
    {
        m_progress = 0;
        progress = 0;

        gameObject.SetActive(true);

        // The cancel variant is used when the last menu category is file-import category
        // selection. Its Cancel button is selected so that controller input lands on it.
        if(Singleton<MenuController>.Instance.LastMenuCategory == MenuCategory.FILEIMPORTSELECTCATEGORY)
        {
            LoadingCanvasWithCancelButton.SetActive(true);
            LoadingCanvas.SetActive(false);
            CancelButton.Select();

            m_WithCancel_progressBar.fillAmount = 0;
            SetLoadingText(WithCancel_loadingText, "");
        }
        else
        {
            LoadingCanvas.SetActive(true);
            LoadingCanvasWithCancelButton.SetActive(false);

            m_progressBar.fillAmount = 0;
            SetLoadingText(loadingText, "");
        }
    }

    public void Hide()
    {
        if(Singleton<MenuController>.Instance.LastMenuCategory == MenuCategory.FILEIMPORTSELECTCATEGORY)
        {
            LoadingCanvasWithCancelButton.SetActive(true);
        }
        else
        {
            LoadingCanvas.SetActive(true);
        }

        gameObject.SetActive(false);
        Singleton<Controls>.Instance.EnablePlayerInputs();
    }
}
