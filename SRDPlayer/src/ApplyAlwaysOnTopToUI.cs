/*
 * Swaps UI graphics, text fonts and the listed mesh renderers under this object to always-on-top
 * materials and font assets, choosing fonts by the current language setting. Enabling the
 * component or a settings update from SettingsPanelController schedules one delayed pass, and a
 * newer trigger cancels any pass still waiting. After the delay the pass gathers every Image,
 * RawImage, TextMeshProUGUI and legacy Text in the child hierarchy, inactive ones included. It
 * then updates images, raw images, TMP texts, legacy texts and the inspector-listed mesh
 * renderers, in that order.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections;
using SRDPlayer;
using SRDPlayer.SRDSettings;

/// This script applies AlwaysOnTop/ZTest Always to all the UI images (including buttons), UI text, and the assigned 3D mesh renderers.
public class ApplyAlwaysOnTopToUI : MonoBehaviour
{
    /// <summary>
    /// WaitForSeconds counts scaled time, so while Time.timeScale is zero a scheduled pass does not
    /// run.
    /// </summary>
    [Header("Delay (SHOULD BE GREATER THAN ZERO. IMPORTANT)")]
    [SerializeField] private float m_Delay = 0.1f;

    /// <summary>
    /// Shared by Image, RawImage and every listed MeshRenderer, so all of them end up referencing
    /// this one material.
    /// </summary>
    [Header("Image material")]
    public Material m_AlwaysOnTopImageMat;

    [Header("TextMeshPro Fonts")]
    [SerializeField] TMP_FontAsset m_AlwaysOnTopTextFont;
    [SerializeField] TMP_FontAsset m_AlwaysOnTopTextChineseFont;
    [SerializeField] TMP_FontAsset m_AlwaysOnTopTextJapaneseFont;
    [SerializeField] TMP_FontAsset m_AlwaysOnTopTextJapaneseBoldFont;

    [Header("Legacy Text fonts and materials")]
    [SerializeField] Font m_AlwaysOnTopTextFontLegacy;
    [SerializeField] Font m_AlwaysOnTopTextChineseFontLegacy;
    [SerializeField] Font m_AlwaysOnTopTextJapaneseFontLegacy;
    [SerializeField] Font m_AlwaysOnTopTextJapaneseBoldFontLegacy;
    
    /// <summary>
    /// Each legacy material is applied only when assigned; an empty slot leaves the text's current
    /// material in place.
    /// </summary>
    [SerializeField] Material m_legacyTextMaterial;
    [SerializeField] Material m_chineseLegacyTextMaterial;
    [SerializeField] Material m_japaneseLegacyTextMaterial;
    [SerializeField] Material m_japaneseBoldLegacyTextMaterial;

    [Header("Mesh renderers")]
    [SerializeField] MeshRenderer[] mMeshRenderers;

    /// <summary>
    /// Filled from the child hierarchy at the moment the delay ends, so children added afterwards
    /// are only picked up by a later pass.
    /// </summary>
    Image[] mImages;
    RawImage[] mRawImages;
    TextMeshProUGUI[] mTexts;
    Text[] mLegacyTexts;

    void Start()
    {
        // Subscribed in Start and removed in OnDestroy, so updates keep arriving while the object
        // is disabled; ApplyChanges drops those because the object is not active.
        SettingsPanelController.OnSettingsUpdated += SettingsUpdated;
    }

    void OnDestroy()
    {
        SettingsPanelController.OnSettingsUpdated -= SettingsUpdated;
    }

    void OnEnable()
    {
        // OnEnable runs before Start, so the first pass is scheduled before the settings
        // subscription exists.
        ApplyChanges();
    }

    void SettingsUpdated(UserSettings _settings)
    {
        ApplyChanges();
    }

    void ApplyChanges()
    {
        // Cancels a pass still waiting out its delay, so triggers close together collapse into one
        // pass after the last. Example: enable at t=0 and a settings update at t=0.05 with m_Delay
        // 0.1 give a single pass at about t=0.15.
        StopAllCoroutines();

        // Unity cannot start a coroutine on an inactive GameObject, so a trigger while inactive is
        // dropped and the OnEnable call covers it when the object comes back.
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(ApplyAfterDelay());
        }
    }

    IEnumerator ApplyAfterDelay()
    {
        yield return new WaitForSeconds(m_Delay);

        mImages = transform.GetComponentsInChildren<Image>(true);
        mRawImages = transform.GetComponentsInChildren<RawImage>(true);
        mTexts = transform.GetComponentsInChildren<TextMeshProUGUI>(true);
        mLegacyTexts = transform.GetComponentsInChildren<Text>(true);

        // Read after the wait, so the pass uses the language current at that moment rather than at
        // trigger time.
        int languageIndex = SettingsPanelController.settings.language.languageToUse;

        UpdateImages();
        UpdateRawImages();
        UpdateTMPs(languageIndex);
        UpdateLegacyTexts(languageIndex);
        UpdateMeshRenderers();
    }

    void UpdateImages()
    {
        foreach (Image mImage in mImages)
        {
            mImage.material = m_AlwaysOnTopImageMat;
        }
    }

    void UpdateRawImages()
    {
        foreach (RawImage mRawImage in mRawImages)
        {
            mRawImage.material = m_AlwaysOnTopImageMat;
        }
    }

    void UpdateTMPs(int languageIndex)
    {
        foreach (TextMeshProUGUI mText in mTexts)
        {
            // 0 - English, 1 - Chinese (Simplified), 2 - Korean, 3 - Japanese
            if (languageIndex == 0)
            {
                // Bold is detected from the text's current font name; the list also holds an
                // AlwaysOnTop-suffixed name, so a text already carrying a font with that name is
                // still treated as bold on a later pass.
                if (mText.font.name == "SSTJpPro-Bold" || mText.font.name == "SSTJpPro-Bold Japanese" || mText.font.name == "SSTJpPro-Bold Japanese - AlwaysOnTop")
                {
                    mText.font = m_AlwaysOnTopTextJapaneseBoldFont;
                }
                else
                {
                    mText.font = m_AlwaysOnTopTextFont;
                }
                
            }
            else if (languageIndex == 1)
            {
                // Chinese gives every text the same font, with no bold check.
                mText.font = m_AlwaysOnTopTextChineseFont;
            }
            else if (languageIndex == 3)
            {
                if (mText.font.name == "SSTJpPro-Bold" || mText.font.name == "SSTJpPro-Bold Japanese" || mText.font.name == "SSTJpPro-Bold Japanese - AlwaysOnTop")
                {
                    mText.font = m_AlwaysOnTopTextJapaneseBoldFont;
                }
                else
                {
                    mText.font = m_AlwaysOnTopTextJapaneseFont;
                }
            }
            else
            {
                // Any other index, Korean included, takes exactly the same path as English.
                if (mText.font.name == "SSTJpPro-Bold" || mText.font.name == "SSTJpPro-Bold Japanese" || mText.font.name == "SSTJpPro-Bold Japanese - AlwaysOnTop")
                {
                    mText.font = m_AlwaysOnTopTextJapaneseBoldFont;
                }
                else
                {
                    mText.font = m_AlwaysOnTopTextFont;
                }
            }
        }
    }

    void UpdateLegacyTexts(int languageIndex)
    {
        foreach (Text mLegacyText in mLegacyTexts)
        {
            // Stays null when the chosen material slot is unassigned, which leaves the text's
            // material unchanged below.
            Material aMat = null;

            // 0 - English, 1 - Chinese (Simplified), 2 - Korean, 3 - Japanese
            if (languageIndex == 0)
            {
                if (mLegacyText.font.name == "SSTJpPro-Bold" || mLegacyText.font.name == "SSTJpPro-Bold Japanese" || mLegacyText.font.name == "SSTJpPro-Bold Japanese - AlwaysOnTop")
                {
                    // With no replacement font assigned the text keeps its current font, while the
                    // material is still taken from the bold slot.
                    mLegacyText.font = m_AlwaysOnTopTextJapaneseBoldFontLegacy == null ? mLegacyText.font : m_AlwaysOnTopTextJapaneseBoldFontLegacy;
                    aMat = m_japaneseBoldLegacyTextMaterial;
                }
                else
                {
                    mLegacyText.font = m_AlwaysOnTopTextFontLegacy == null ? mLegacyText.font : m_AlwaysOnTopTextFontLegacy;
                    aMat = m_legacyTextMaterial;
                }
            }
            else if (languageIndex == 1)
            {
                mLegacyText.font = m_AlwaysOnTopTextChineseFontLegacy == null ? mLegacyText.font : m_AlwaysOnTopTextChineseFontLegacy;
                aMat = m_chineseLegacyTextMaterial;
            }
            else if (languageIndex == 3)
            {
                if (mLegacyText.font.name == "SSTJpPro-Bold" || mLegacyText.font.name == "SSTJpPro-Bold Japanese" || mLegacyText.font.name == "SSTJpPro-Bold Japanese - AlwaysOnTop")
                {
                    mLegacyText.font = m_AlwaysOnTopTextJapaneseBoldFontLegacy == null ? mLegacyText.font : m_AlwaysOnTopTextJapaneseBoldFontLegacy;
                    aMat = m_japaneseBoldLegacyTextMaterial;
                }
                else
                {
                    mLegacyText.font = m_AlwaysOnTopTextJapaneseFontLegacy == null ? mLegacyText.font : m_AlwaysOnTopTextJapaneseFontLegacy;
                    aMat = m_japaneseLegacyTextMaterial;
                }
            }
            else
            {
                if (mLegacyText.font.name == "SSTJpPro-Bold" || mLegacyText.font.name == "SSTJpPro-Bold Japanese" || mLegacyText.font.name == "SSTJpPro-Bold Japanese - AlwaysOnTop")
                {
                    mLegacyText.font = m_AlwaysOnTopTextJapaneseBoldFontLegacy == null ? mLegacyText.font : m_AlwaysOnTopTextJapaneseBoldFontLegacy;
                    aMat = m_japaneseBoldLegacyTextMaterial;
                }
                else
                {
                    mLegacyText.font = m_AlwaysOnTopTextFontLegacy == null ? mLegacyText.font : m_AlwaysOnTopTextFontLegacy;
                    aMat = m_legacyTextMaterial;
                }
            }

            if(aMat != null)
            {
                mLegacyText.material = aMat;
            }
        }
    }

    void UpdateMeshRenderers()
    {
        // Set each mesh renderer material to the m_AlwaysOnTopImageMat material
        foreach (MeshRenderer mMeshRenderer in mMeshRenderers)
        {
            mMeshRenderer.material = m_AlwaysOnTopImageMat;
        }
    }

    void OnDisable()
    {
        // Only the image array is released here; the other arrays keep their last contents until
        // the next pass overwrites them.
        mImages = null;
    }
}
