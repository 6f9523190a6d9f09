/*
 * Collects a diorama name and turns it into a saved diorama with grid thumbnails. Activate opens
 * the panel and pre-fills the name from MenuController, and the input field's end-edit callback
 * stores whatever the user types. SaveButton and SaveAsNewButton check the name, set
 * MenuController flags, then call CreateThumbnail by name after a delay. CreateThumbnail captures
 * the images, updates the grid, rewrites the serialized data and leaves diorama mode. NoButton
 * also leaves diorama mode without saving and reloads the model, while CancelButton only clears
 * the name and closes the panel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using SRDPlayer.Theme;
using UnityEngine.EventSystems;
using UnityEngine.Rendering.HighDefinition;
using Localization = UnityEngine.Localization;

public class Diorama_UI : Singleton<Diorama_UI>
{
    // Right side panel of the Diorama creation menu - no text assets.
    [SerializeField] public Menu createDioramaPanel;

    //文字
    char[] invalidChars = System.IO.Path.GetInvalidFileNameChars();

    /// <summary>
    /// Typed text reaches dioramaName only through this field's onEndEdit, so the name changes when
    /// editing ends, not on each keystroke.
    /// </summary>
    [SerializeField] public InputField inputFieldDioramaName;
    /// <summary>
    /// Prefab parented under each grid entry that matches a newly created diorama in
    /// CreateThumbnail.
    /// </summary>
    [SerializeField] public GameObject multiIcon;

    /// <summary>
    /// NoButton copies this into SingleViewScroll's current index; nothing in this class assigns
    /// it.
    /// </summary>
    public int dioramaModelIndex;
    public string dioramaName;

    /// <summary>
    /// Set true just before a save is scheduled and false in NoButton; this class never reads it.
    /// </summary>
    public bool flag_Agree_CreateDiorama;
    [SerializeField] private GameObject FirstSelectObject;

    [SerializeField] private GameObject Highlight;

    //保存時の枠線等消去に使用するカメラ用のPass
    [SerializeField] public CustomPassVolume customPassVolume;


    /// <summary>
    /// Clear Diorama Text
    /// </summary>
    private void ClearDioramaText()
    {
        dioramaName = "";
        inputFieldDioramaName.text = "";
    }
    /// <summary>
    /// Submit Input Action
    /// </summary>
    /// <param name="userInput">user input</param>
    private void SubmitInput(string userInput)
    {
        // Runs from the onEndEdit listener added in Start; validation is left to the save buttons.
        dioramaName = userInput;
    }
    private void Start()
    {
        // Execute the submitInput event call back method one user submit
        inputFieldDioramaName.onEndEdit.AddListener(SubmitInput);
    }

    /// <summary>
    /// 文字のチェック
    /// </summary>
    private bool CheckContainInvalidChars(string input)
    {
        // Returns true when input contains at least one invalid file name character.
        bool containsInvalid = true;

        // IndexOfAny returns -1 when none of the characters occur; for example "my/diorama" finds
        // '/' at index 2, so the result stays true.
        if (input.IndexOfAny(invalidChars) < 0)
        {
            containsInvalid = false;
        }

        return containsInvalid;//無効な文字かチェック

    }

    public void Activate()
    {
        // Clearing the selection keeps a UI element selected before the panel opened from holding
        // focus once it is shown.
        EventSystem.current.SetSelectedGameObject(null);
        createDioramaPanel.Activate(true);

        //新モードで作る場合は引き継ぐ
        if(Singleton<MenuController>.Instance.now_DioramaName != "")
        {
            // This fills both the field and dioramaName, so a name carried over from the current
            // diorama can be saved without editing. When MenuController holds "", whatever the
            // field last held stays.
            inputFieldDioramaName.text = dioramaName = Singleton<MenuController>.Instance.now_DioramaName;
        }
    }

    public void DeActivate()
    {
        createDioramaPanel.DeActivate();
        // Closing the panel always returns to the single view menu.
        Singleton<MenuController>.Instance.m_SingleViewMenu.Activate(true);
    }


    public void SaveButton()
    {
        // An empty name is rejected with the same invalid-characters caution as a name with bad
        // characters.
        if (dioramaName == "" || CheckContainInvalidChars(dioramaName) == true) //文字チェック
        {
            //エラーメッセージ
            string Single_KartonMaceCaution = null;

            // The caution text is chosen by the settings language code, and any unlisted code
            // falls back to English.
            switch (SettingsPanelController.settings.language.languageToUse)
            {
                case (int)test_GridsController.LanguageCode.ENG_US:
                    Single_KartonMaceCaution = "Invalid characters (\\/:*?\"<>|) are used";
                    break;
                case (int)test_GridsController.LanguageCode.JA:
                    Single_KartonMaceCaution = "使用了无效字符 (\\/:*?\"<>|)";
                    break;
                case (int)test_GridsController.LanguageCode.FR_FR:
                    Single_KartonMaceCaution = "Des caractères invalides (\\/:*?\"<>|) sont utilisés";
                    break;
                case (int)test_GridsController.LanguageCode.OriginalJA:
                    Single_KartonMaceCaution = "使用できない文字 (\\/:*?\"<>|) が使用されています。";
                    break;

                case (int)test_GridsController.LanguageCode.OriginalENG_US:
                    Single_KartonMaceCaution = "Invalid characters (\\/:*?\"<>|) are used";
                    break;
                case (int)test_GridsController.LanguageCode.OriginalFR_FR:
                    Single_KartonMaceCaution = "Des caractères invalides (\\/:*?\"<>|) sont utilisés";
                    break;
                default:
                    Single_KartonMaceCaution = "Invalid characters (\\/:*?\"<>|) are used";
                    break;
            }

            // The early return leaves every flag and MenuController's name untouched, so nothing
            // is saved.
            Singleton<DioramaToastMessages>.Instance.EnableToastMessages(DioramaToast.Diorama_CAUTION, Single_KartonMaceCaution);
            return;
        }


        //保存成功メッセージ
        string Single_SaveMassage = null;

        // The "saving" toast text is chosen with the same language mapping as the caution above.
        switch (SettingsPanelController.settings.language.languageToUse)
        {
            case (int)test_GridsController.LanguageCode.ENG_US:
                Single_SaveMassage = "Saving";
                break;
            case (int)test_GridsController.LanguageCode.JA:
                Single_SaveMassage = "正在保存";
                break;
            case (int)test_GridsController.LanguageCode.FR_FR:
                Single_SaveMassage = "Enregistrement en cours";
                break;
            case (int)test_GridsController.LanguageCode.OriginalJA:
                Single_SaveMassage = "保存中";
                break;

            case (int)test_GridsController.LanguageCode.OriginalENG_US:
                Single_SaveMassage = "Saving";
                break;
            case (int)test_GridsController.LanguageCode.OriginalFR_FR:
                Single_SaveMassage = "Enregistrement en cours";
                break;
            default:
                Single_SaveMassage = "Saving";
                break;
        }

        // The toast is raised at once, before the delayed CreateThumbnail call does the actual
        // work.
        Singleton<DioramaToastMessages>.Instance.EnableToastMessages(DioramaToast.Diorama_LOADING, Single_SaveMassage);

        // The name is pushed to MenuController before the delay, so Activate pre-fills it the next
        // time the panel opens.
        flag_Agree_CreateDiorama = true;

        //ジオラマ新規作成
        Singleton<MenuController>.Instance.flag_first_add = false;//新規作成で作ったから倉庫から作るを無効化

        //名前の引き継ぎ
        Singleton<MenuController>.Instance.now_DioramaName = dioramaName;

        //枠線等消去のため遅らせて保存
        Invoke("CreateThumbnail", 0.5f);
    }

    /// <summary>
    /// Saves under a new name; does nothing for empty, invalid or already-used names, with no toast
    /// shown.
    /// </summary>
    public void SaveAsNewButton()
    {
        // Same check as SaveButton, but it fails silently.
        if (dioramaName == "" || CheckContainInvalidChars(dioramaName) == true) //文字チェック
        {
            return;
        }
        // An existing name is refused here, so this path only ever creates a new entry and never
        // reaches the overwrite branch of CreateThumbnail.
        if (Singleton<DioramaDataSerializer>.Instance.CheckDioramaNameExist(dioramaName) == true) //同じ名前があったら
        {
            return;
        }

        // Unlike SaveButton, this path leaves flag_first_add as it is and waits 1.0 s instead of
        // 0.5 s before saving.
        flag_Agree_CreateDiorama = true;

        //名前の引き継ぎ
        Singleton<MenuController>.Instance.now_DioramaName = dioramaName;

        //枠線等消去のため遅らせて保存
        Invoke("CreateThumbnail", 1.0f);
    }

    //使用しないボタンと戻るボタン
    public void NoButton()
    {
        // NoButton leaves diorama mode first, which clears the name and restores hidden
        // thumbnails, before resetting the scroll state.
        flag_Agree_CreateDiorama = false;
        ExitDioramaMode();


        //擬似的に選択しているだけなので、キャンセルを押しその後保存を押した時のために保存するヒエラルキーの位置を進行形テーマにおいても戻す
        if (Singleton<MenuController>.Instance.flag_SelectDioramaPrefab == true)
        {
            // Restores the index saved in dioramaModelIndex only when a diorama prefab was
            // selected.
            Singleton<SingleViewScroll>.Instance.m_CurrentModelIndex = dioramaModelIndex;
        }



        Singleton<MenuController>.Instance.flag_first_add = false;//新規作成で作ったから倉庫から作るを無効化

        // Stopping before restarting avoids two model loads running at once.
        StopCoroutine(Singleton<SingleViewScroll>.Instance.LoadModelFunction());
        StartCoroutine(Singleton<SingleViewScroll>.Instance.LoadModelFunction());


        // The panel is closed again here after ExitDioramaMode has already switched to the single
        // view menu.
        createDioramaPanel.DeActivate();
    }

    private void ExitDioramaMode()
    {
        // Clearing the edit flag comes first, before the viewer parent is reselected and the panel
        // closes.
        Singleton<MenuController>.Instance.flag_EditDiorama = false;

        Singleton<ViewerDisplayParent>.Instance.SelectVDParentInDiorama();

        ClearDioramaText();
        DeActivate();

        // Grid thumbnails hidden on entry are restored once on exit, and the flag is cleared so
        // they are not restored twice.
        if (Singleton<MenuController>.Instance.flag_HideDiroramaThumb == true)
        {
            ContentManager.RestoreUIList();
            Singleton<MenuController>.Instance.flag_HideDiroramaThumb = false;
        }
    }

    public void CancelButton()
    {
        // Unlike NoButton, this keeps flag_EditDiorama and any hidden grid thumbnails as they are.
        ClearDioramaText();
        DeActivate();

    }

    /// <summary>
    /// Performs the delayed save: capture the screenshot without overlays, build a 3D thumbnail,
    /// then either add a new grid entry or replace the old one, and finally rewrite the diorama
    /// data.
    /// </summary>
    private void CreateThumbnail()
    {
        //枠線等消去
        customPassVolume.customPasses[0].enabled = false;
        // Both passes are turned off only around the synchronous screenshot call below. The volume
        // must hold at least two passes.
        customPassVolume.customPasses[1].enabled = false;
        // The screenshot is a fixed 1024×1024 image of the viewer parent, named after the diorama.
        SingleViewCameraScreenshotHandler.TakeScreenshot_Static(Singleton<ViewerDisplayParent>.Instance.gameObject, 1024, 1024, dioramaName);
        customPassVolume.customPasses[0].enabled = true;
        customPassVolume.customPasses[1].enabled = true;

        // Only the side effects of building the 3D thumbnail are kept; the returned thumbnail
        // object is destroyed right away.
        Destroy(Singleton<Thumbnail3DHandler>.Instance.CreateThumbnail(dioramaName, Singleton<ViewerDisplayParent>.Instance.gameObject, Singleton<ViewerDisplayParent>.Instance.gameObject.transform).thumbnail);

        //新規時
        if (Singleton<DioramaDataSerializer>.Instance.CheckDioramaNameExist(dioramaName) == false)
        {
            // A new entry will be appended to the grid, so its index equals the current count.
            Singleton<SingleViewScroll>.Instance.m_CurrentModelIndex = Singleton<LayoutDataHandler>.Instance.originalSnapshot.Count;            // BugFix Scroll

            // The grid entry is created first, so the loop below can find it by name and mark it
            // with the multi icon.
            Singleton<LayoutDataHandler>.Instance.CreateDiomara3DThumbOnGrid(dioramaName);
            // Every grid entry that is a diorama with this exact name gets its own multiIcon,
            // reset to the parent's local origin.
            for (int i = 0; i < Singleton<LayoutDataHandler>.Instance.originalSnapshot.Count; i++)
            {
                if (Singleton<LayoutDataHandler>.Instance.originalSnapshot[i].isDiorama == true
                    && Singleton<LayoutDataHandler>.Instance.originalSnapshot[i].m_DummyThumbnailHandler.m_FileImportSaveData.modelName == dioramaName)
                {
                    GameObject diorama = Instantiate(multiIcon);
                    diorama.transform.SetParent(Singleton<LayoutDataHandler>.Instance.originalSnapshot[i].gameObject.transform);
                    diorama.transform.LocalReset();
                }
            }
        }
        else
        {
            // Overwrite path: each matching grid entry has its "<name>_Thumbnail" child replaced
            // by the newly saved thumbnail.
            for (int i = 0; i < Singleton<LayoutDataHandler>.Instance.originalSnapshot.Count; i++)
            {
                if (Singleton<LayoutDataHandler>.Instance.originalSnapshot[i].isDiorama == true
                    && Singleton<LayoutDataHandler>.Instance.originalSnapshot[i].m_DummyThumbnailHandler.m_FileImportSaveData.modelName == dioramaName)
                {
                    // When overwriting, the old 3D thumbnail child is destroyed and the freshly
                    // saved one is loaded in its place.
                    Destroy(Singleton<LayoutDataHandler>.Instance.originalSnapshot[i].gameObject.transform.Find(dioramaName + "_Thumbnail").gameObject);
                    // Find returns null if the entry has no "<name>_Thumbnail" child, and the
                    // .gameObject access above then throws before this load.
                    Transform loaded = Singleton<Thumbnail3DHandler>.Instance.LoadThumbnail(dioramaName, out float thumbnailScaleRatio);
                    loaded.SetParent(Singleton<LayoutDataHandler>.Instance.originalSnapshot[i].gameObject.transform);
                    loaded.LocalReset();
                    // Size and position come from the fixed factor (0.04, 0.03, 0.04), not from
                    // the thumbnail's own scale.
                    Singleton<LayoutDataHandler>.Instance.ImpostorRePositioningAndScaling(loaded, new Vector3(0.04f, 0.03f, 0.04f));
                }
            }

            //上書きなら最初にあるやつを削除
            Singleton<DioramaDataSerializer>.Instance.RemoveDioramaDataFromJson(dioramaName);
        }


        //現在の状態で保存
        Singleton<ViewerDisplayParent>.Instance.ClearModelInitData();
        // Model data is cleared and, when overwriting, the old JSON entry removed before this
        // loop, so each model is written once under the current state.
        for (int i = 0; i < Singleton<ViewerDisplayParent>.Instance.ModelGameObjectList.Count; i++)
        {
            Singleton<DioramaDataSerializer>.Instance.ManualSaveCall(i);
        }

        //ThemeControllerから
        Singleton<ThemeController>.Instance.CreateDioramaTheme();

        // Every save ends by leaving diorama mode, which clears the name and closes the panel.
        ExitDioramaMode();
    }

}
