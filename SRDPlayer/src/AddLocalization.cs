/*
 * Collects every LocalizeStringEvent in the scene, including those on inactive objects, into lists
 * of text components and the fonts they had when collected. When the language changes, it swaps
 * fonts, bold style and a TextMesh material texture, and it can point individual texts at keys in
 * a string table. GetLocalizationComponent is an editor context-menu action and must run first: it
 * clears and refills the lists that the three SetLanaguage methods index by position. Each
 * default-font list is filled in step with its text list, so entry i of one matches entry i of the
 * other. The setTextProperties methods are called by the dropdown helpers to bind a text's
 * LocalizeStringEvent to a key in the "SRDPlayerLocals" table.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;
using UnityEngine.Localization.Components;
using UnityEngine.Localization.Tables;
using TMPro;
using SimpleFileBrowser;

public class AddLocalization : MonoBehaviour
{
    /// <summary>
    /// Table used when rebinding in setSrtingProperties; the setTextProperties methods name the
    /// "SRDPlayerLocals" table directly instead.
    /// </summary>
    public TableReference tableReference;

    public TextMeshProUGUI modelName;
    /// <summary>
    /// modelName gets this font under English and Japanese, and modelNamechineseTMPFont under
    /// Chinese.
    /// </summary>
    public TMP_FontAsset modelNameJapaneseTMPFont;
    public TMP_FontAsset modelNamechineseTMPFont;
    public UISkin fileImportSkin;
    /// <summary>
    /// Put back on fileImportSkin by the English and Japanese setters; Chinese uses chineseFont
    /// instead.
    /// </summary>
    public Font defaultfileImportSkinFont;
    public Font chineseFont;
    public TMP_FontAsset chineseTMPFont;
    public TMP_FontAsset japaneseTMPFont;
    public TMP_FontAsset japaneseTMPBoldFont;

    /// <summary>
    /// Written to "_MainTex" on each TextMesh's material: chineseTex under Chinese, englishRomanTex
    /// under English and Japanese.
    /// </summary>
    public Texture chineseTex;
    public Texture englishRomanTex;

    [HideInInspector]
    public TextMeshProUGUI[] textMeshProUIlist;
    [HideInInspector]
    public TextMeshPro[] textMeshProlist;
    [HideInInspector]
    public TextMesh[] textMeshlist;
    /// <summary>
    /// Set by GetLocalizationComponent to every LocalizeStringEvent found; ClearData resets it to
    /// an empty array.
    /// </summary>
    public LocalizeStringEvent[] localizationComponents;

    
    /// <summary>
    /// Editor action that rebinds every collected text to tableReference. The lists come from
    /// GetLocalizationComponent, so each text sits beside the LocalizeStringEvent it was found
    /// through.
    /// </summary>
    [ContextMenu("Set Localisation Component")]
    void setSrtingProperties()
    {
        foreach(TextMesh text in localizeTextMeshs)
        {
            LocalizeStringEvent localizeStringEvent = text.transform.gameObject.GetComponent<LocalizeStringEvent>();
            localizeStringEvent.SetTable(tableReference);
            // The text currently shown becomes the table key; for example, a label showing
            // "Settings" is bound to the entry keyed "Settings".
            TableEntryReference referenceKeyEntry = text.text;
            UnityEngine.Localization.LocalizedString localizedString = new UnityEngine.Localization.LocalizedString(tableReference, referenceKeyEntry);
            if (localizeStringEvent.StringReference != null)
            {
                localizeStringEvent.StringReference = localizedString;
            }
        }

        foreach (TextMeshProUGUI text in localizeTMPGUIs)
        {
            LocalizeStringEvent localizeStringEvent = text.transform.gameObject.GetComponent<LocalizeStringEvent>();
            localizeStringEvent.SetTable(tableReference);
            TableEntryReference referenceKeyEntry = text.text;
            UnityEngine.Localization.LocalizedString localizedString = new UnityEngine.Localization.LocalizedString(tableReference, referenceKeyEntry);
            if (localizeStringEvent.StringReference != null)
            {
                localizeStringEvent.StringReference = localizedString;
            }
        }

        foreach (TextMeshProUGUI text in localizeTMPBoldGUIs)
        {
            LocalizeStringEvent localizeStringEvent = text.transform.gameObject.GetComponent<LocalizeStringEvent>();
            localizeStringEvent.SetTable(tableReference);
            TableEntryReference referenceKeyEntry = text.text;
            UnityEngine.Localization.LocalizedString localizedString = new UnityEngine.Localization.LocalizedString(tableReference, referenceKeyEntry);
            if (localizeStringEvent.StringReference != null)
            {
                localizeStringEvent.StringReference = localizedString;
            }
        }
    }

    /// <summary>
    /// Empties every collected list and the component array so that GetLocalizationComponent can
    /// rebuild them without duplicates.
    /// </summary>
    [ContextMenu("Clear Data")]
    void ClearData()
    {
        defaultMeshProUIFontList.Clear(); 
        defaultMeshProUIBoldFontList.Clear();
        defaultTextMeshFontList.Clear(); 
        localizationComponents = new LocalizeStringEvent[0];
        localizeTextMeshs.Clear();
        localizeTMPGUIs.Clear();
        localizeTMPBoldGUIs.Clear();
    }

    /// <summary>
    /// Restores each text's font recorded at collection time, matched by index, so each font list
    /// must be at least as long as its text list. Bold texts return to Normal style, undoing the
    /// Bold that the Chinese setter applies.
    /// </summary>
    public void SetLanaguageEnglish()
    {
        //TextMeshPro
        for (int i = 0; i < localizeTMPGUIs.Count; i++)
        {
            localizeTMPGUIs[i].font = defaultMeshProUIFontList[i];
        }
        for (int i = 0; i < localizeTMPBoldGUIs.Count; i++)
        {
            localizeTMPBoldGUIs[i].font = defaultMeshProUIBoldFontList[i];
            localizeTMPBoldGUIs[i].fontStyle = FontStyles.Normal;
        }
        for (int i = 0; i < localizeTextMeshs.Count; i++)
        {
            localizeTextMeshs[i].font = defaultTextMeshFontList[i];           
             localizeTextMeshs[i].transform.gameObject.GetComponent<MeshRenderer>().material.SetTexture("_MainTex", englishRomanTex);
        }

        fileImportSkin.Font = defaultfileImportSkinFont;
        modelName.font = modelNameJapaneseTMPFont;
    }

    /// <summary>
    /// Chinese uses one TMP font for both regular and bold texts, so the bold look comes from
    /// FontStyles.Bold rather than from a separate font asset.
    /// </summary>
    public void SetLanaguageChinese()
    {
        //TextMeshPro
        for (int i = 0; i < localizeTMPGUIs.Count; i++)
        {
            localizeTMPGUIs[i].font = chineseTMPFont;
        }
        for (int i = 0; i < localizeTMPBoldGUIs.Count; i++)
        {
            localizeTMPBoldGUIs[i].font = chineseTMPFont;
            localizeTMPBoldGUIs[i].fontStyle = FontStyles.Bold;
        }
        for (int i = 0; i < localizeTextMeshs.Count; i++)
        {
            localizeTextMeshs[i].font = chineseFont;
            localizeTextMeshs[i].transform.gameObject.GetComponent<MeshRenderer>().material.SetTexture("_MainTex", chineseTex);
        }

        fileImportSkin.Font = chineseFont;
        modelName.font = modelNamechineseTMPFont;

    }

    /// <summary>
    /// Regular TMP texts get japaneseTMPFont, but bold texts, TextMesh objects, the skin font and
    /// modelName are set exactly as in SetLanaguageEnglish.
    /// </summary>
    public void SetLanaguageJapanese()
    {
        //TextMeshPro
        for (int i = 0; i < localizeTMPGUIs.Count; i++)
        {
            localizeTMPGUIs[i].font = japaneseTMPFont;
        }
        for (int i = 0; i < localizeTMPBoldGUIs.Count; i++)
        {
            localizeTMPBoldGUIs[i].font = defaultMeshProUIBoldFontList[i];
            localizeTMPBoldGUIs[i].fontStyle = FontStyles.Normal;
        }
        for (int i = 0; i < localizeTextMeshs.Count; i++)
        {
            localizeTextMeshs[i].font = defaultTextMeshFontList[i];
            localizeTextMeshs[i].transform.gameObject.GetComponent<MeshRenderer>().material.SetTexture("_MainTex", englishRomanTex);
        }
        fileImportSkin.Font = defaultfileImportSkinFont;
        modelName.font = modelNameJapaneseTMPFont;
    }

    // Show The String on the Localized version
    public void setTextProperties(TextMeshProUGUI text, string key)
    {
        if (text.transform.gameObject.GetComponent<LocalizeStringEvent>() != null)
        {
            LocalizeStringEvent localizeStringEvent = text.transform.gameObject.GetComponent<LocalizeStringEvent>();
            TableEntryReference referenceKeyEntry = key;
            UnityEngine.Localization.LocalizedString localizedString = new UnityEngine.Localization.LocalizedString("SRDPlayerLocals", referenceKeyEntry);
            localizeStringEvent.StringReference = localizedString;
        }
    }
    /// <summary>
    /// Same binding for any TMP_Text, which covers world-space TextMeshPro as well as UI text.
    /// </summary>
    public void setTextPropertiesTmpText(TMP_Text text, string key)
    {
        if (text.transform.gameObject.GetComponent<LocalizeStringEvent>() != null)
        {
            LocalizeStringEvent localizeStringEvent = text.transform.gameObject.GetComponent<LocalizeStringEvent>();
            TableEntryReference referenceKeyEntry = key;
            UnityEngine.Localization.LocalizedString localizedString = new UnityEngine.Localization.LocalizedString("SRDPlayerLocals", referenceKeyEntry);
            localizeStringEvent.StringReference = localizedString;
        }
    }

    //Unity UI Text
    public void SetTextProperties(UnityEngine.UI.Text text, string key)
    {
        // Same binding for legacy UI Text; LocalizeDropdownLegacy uses this one.
        if (text.transform.gameObject.GetComponent<LocalizeStringEvent>() != null)
        {
            LocalizeStringEvent localizeStringEvent = text.transform.gameObject.GetComponent<LocalizeStringEvent>();
            TableEntryReference referenceKeyEntry = key;
            UnityEngine.Localization.LocalizedString localizedString = new UnityEngine.Localization.LocalizedString("SRDPlayerLocals", referenceKeyEntry);
            localizeStringEvent.StringReference = localizedString;
        }
    }
    
    /// <summary>
    /// ClearData runs first so that repeated runs do not append duplicates; passing true to
    /// FindObjectsOfType includes inactive objects.
    /// </summary>
    [ContextMenu("Get Localisation Component")]
    void GetLocalizationComponent()
    {
        ClearData();
        localizationComponents = FindObjectsOfType<LocalizeStringEvent>(true);
        foreach (LocalizeStringEvent localizeStringEvent in localizationComponents)
        {
            if (localizeStringEvent.GetComponent<TextMeshProUGUI>())
            {
                TextMeshProUGUI text = localizeStringEvent.GetComponent<TextMeshProUGUI>();
                // TMP texts using either of these two font names are filed as bold. Their original
                // font goes into the bold list, and they get Bold style under Chinese.
                if (text.font.name == "SSTJpPro-Bold" || text.font.name == "SSTJpPro-Bold Japanese")
                {
                    localizeTMPBoldGUIs.Add(text);
                    defaultMeshProUIBoldFontList.Add(text.font);
                }
                else
                {
                    localizeTMPGUIs.Add(text);
                    defaultMeshProUIFontList.Add(text.font);
                }
            }
            // Checked separately from the TMP branch; a LocalizeStringEvent on an object with
            // neither text type is skipped.
            if (localizeStringEvent.GetComponent<TextMesh>())
            {
                TextMesh text = localizeStringEvent.GetComponent<TextMesh>();
                localizeTextMeshs.Add(text);
                defaultTextMeshFontList.Add(text.font);
            }
        }
    }
    [HideInInspector]
    public List<TMP_FontAsset> defaultFontMeshProList = new List<TMP_FontAsset>();
    /// <summary>
    /// Filled by GetLocalizationComponent as index-matched pairs: defaultMeshProUIFontList with
    /// localizeTMPGUIs, defaultMeshProUIBoldFontList with localizeTMPBoldGUIs, and
    /// defaultTextMeshFontList with localizeTextMeshs.
    /// </summary>
    public List<TextMesh> localizeTextMeshs = new List<TextMesh>();    
    public List<TMP_FontAsset> defaultMeshProUIFontList = new List<TMP_FontAsset>();
    public List<TMP_FontAsset> defaultMeshProUIBoldFontList = new List<TMP_FontAsset>();
    public List<Font> defaultTextMeshFontList = new List<Font>();

    public List<TextMeshProUGUI> localizeTMPGUIs = new List<TextMeshProUGUI>();
    public List<TextMeshProUGUI> localizeTMPBoldGUIs = new List<TextMeshProUGUI>();

}
