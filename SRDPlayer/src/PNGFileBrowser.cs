/*
 * Lets the user pick a PNG through the shared file browser and applies it to the wall, floor or
 * information-panel surface of the current theme. SelectedPNG hides the current menu and sets
 * pngBool. AddPng is then called with the chosen folder and file name, or NoPNGSelected restores
 * the menu. userPNG and clickedAddSurfaceType must be set beforehand, since they choose both the
 * branch and the destination folder under persistentDataPath. AddPng stores the file name and the
 * source and destination paths in fields that CopyPng then uses, and each texture goes to the
 * target material's _BackGround slot.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System;
using SRDPlayer.Theme;
using System.Linq;
using SRD.Core;

public class PNGFileBrowser : Singleton<PNGFileBrowser>
{
    /// <summary>
    /// True while a pick is pending. NoPNGSelected does nothing unless it is set, and AddPng clears
    /// it.
    /// </summary>
    public bool pngBool;
    const string wallPngFolder = "TwoSurfaceWallPNG";
    const string floorPngFolder = "TwoSurfaceFloorPNG";
    const string infomationPngFolder = "InfomationPanelPNG";
    ImhPngSetting imhPngSetting;
    BackgroundSetting backgroundSetting;
    BackgroundPngSetting backgroundPngSetting;
    [SerializeField] public Image twoSurfaceBackGround;
    [SerializeField] public Image imhBackGround;
    [SerializeField] ThemeUIController m_themeUIController;
    private string _srcFilePath;
    private string _dstFilePath;
    private string fileName;


    public Texture prevTwoSurfaceTexture;
    public Texture2D prevImhTexture;
    public bool prevImhPanelEnable;
    public string prevImhTexturePath;
    public string currentImhTexturePath;

    /// <summary>
    /// The menu hidden when the browser opened. It is reactivated and cleared once a file is picked
    /// or the pick is cancelled.
    /// </summary>
    public Menu menuBeforeFB;
    public Texture2D defaultTexture;
    public ThemeUI2SurfaceController.TWOSURFACE clickedAddSurfaceType;
    public UnityEngine.Vector3 prePosition;

    SRD.Core.SRDManager srdm;
    public enum UserPNG
    {
        TWOSURFACE,
        IMH
    }

    public UserPNG userPNG;

    public void SelectedPNG()
    {
        OpenFileBrowser();
    }

    private void Start()
    {
        srdm = SRD.Utils.SRDSceneEnvironment.GetSRDManager();
    }

    private void OpenFileBrowser()
    {
        pngBool = true;

        menuBeforeFB = MenuController.Instance.CurrentMenu;
        menuBeforeFB.DeActivate();

        MenuController.Instance.ShowFileBrowser();
    }

    public void NoPNGSelected()
    {
        if (pngBool != true)
        {
            return;
        }
        pngBool = false;

        if (menuBeforeFB)
        {
            menuBeforeFB.Activate(true);
        }
        menuBeforeFB = null;
    }

    /// <summary>
    /// Acts only in IMH mode. It puts back prevImhTexture, prevImhTexturePath, prevImhPanelEnable
    /// and the first model's prePosition, so those fields must be filled beforehand.
    /// </summary>
    public void SetLastSavePng()
    {
        if (userPNG == UserPNG.IMH)
        {
            ThemeController.Instance.GetImhObject().GetComponent<MeshRenderer>().material.SetTexture("_BackGround", prevImhTexture);
            m_themeUIController.SetInfomationPanelUI(prevImhTexturePath);
            m_themeUIController.SetImhToggleState(prevImhPanelEnable);
            ViewerDisplayParent.Instance.ModelGameObjectList[0].transform.position = prePosition;
        }
    }

    public void AddPng(string _srcFolder, string _filename)
    {
        pngBool = false;
        imhPngSetting = ThemeController.Instance.GetImhPngSetting();

        // For a TWOSURFACE pick, clickedAddSurfaceType must be UserPngWall or UserPngFloor.
        // Otherwise GetPngFolderPath returns null and Path.Combine throws.
        string dstFolder = Path.Combine(Application.persistentDataPath, GetPngFolderPath(userPNG, clickedAddSurfaceType));
        fileName = _filename;
        _srcFilePath = Path.Combine(_srcFolder, fileName);
        _dstFilePath = Path.Combine(dstFolder, fileName);

        switch (userPNG)
        {
            #region 벽, 바닥 PNG
            // Unlike IMH, this branch does not call CopyPng. The sprite is built from the source
            // file, and both paths are passed to WallFloorUpdate.
            case UserPNG.TWOSURFACE:
                if (menuBeforeFB)
                {
                    menuBeforeFB.Activate(true);
                }

                menuBeforeFB = null;

                // 투서페이스에 넣어 사진 바꾸리기
                ThemeController.Instance.WallFloorUpdate(clickedAddSurfaceType, fileName, ConvertTexture2D(LoadTexture(_srcFilePath)), _dstFilePath, _srcFilePath);


                break;
            #endregion 벽, 바닥 PNG

            #region 정보판 PNG
            case UserPNG.IMH:
                if (menuBeforeFB)
                {
                    menuBeforeFB.Activate(false);
                }
                menuBeforeFB = null;
                
                // Copies first so that ApplyImhPNG loads from the copy in persistentDataPath. With
                // several models the parent is moved to the origin; otherwise the single model is.
                CopyPng(UserPNG.IMH);
                ApplyImhPNG(_dstFilePath);

                if (ViewerDisplayParent.Instance.ModelGameObjectList.Count > 1)
                {
                    ViewerDisplayParent.Instance.gameObject.transform.position = Vector3.zero;
                }
                else
                {
                    ViewerDisplayParent.Instance.ModelGameObjectList[0].transform.position = Vector3.zero;
                }
                break;
            #endregion 정보판 PNG
        }
    }

    /// <summary>
    /// The two helpers only set fields on the current theme's setting objects; SaveTwoSurface runs
    /// after both.
    /// </summary>
    public void SaveTwoSurfacePngJson(int activeWallIndex, int activeFloorIndex)
    {
        SaveWallPngJson(activeWallIndex);
        SaveFloorPngJson(activeFloorIndex);
        ThemeController.Instance.SaveTwoSurface();
    }

    public void SaveWallPngJson(int activeWallIndex)
    {
        string currentThemeName = ThemeController.Instance.GetThemeCurrentThemeName();

        backgroundPngSetting = ThemeController.Instance.GetBackgroundPngSetting(currentThemeName);
        backgroundSetting = ThemeController.Instance.GetBackgroundSetting(currentThemeName);

        //벽 arrayindex
        if (TwoSurfaceThemes.Instance.walls[activeWallIndex].isUserPNG == true)
        {
            backgroundPngSetting.wallPngPath = TwoSurfaceThemes.Instance.walls[activeWallIndex].pngPath;
        }
        // The PNG path is stored only when the selected wall is a user PNG, but the index is
        // stored in every case. SaveFloorPngJson does the same for floors.
        backgroundSetting.wallIndex = activeWallIndex;
    }

    public void SaveFloorPngJson(int activeFloorIndex)
    {
        string currentThemeName = ThemeController.Instance.GetThemeCurrentThemeName();
            
        backgroundPngSetting = ThemeController.Instance.GetBackgroundPngSetting(currentThemeName);
        backgroundSetting = ThemeController.Instance.GetBackgroundSetting(currentThemeName);

        //바닥 arrayindex
        if (TwoSurfaceThemes.Instance.floors[activeFloorIndex].isUserPNG == true)
        {
            backgroundPngSetting.floorPngPath = TwoSurfaceThemes.Instance.floors[activeFloorIndex].pngPath;
        }
        Debug.Log("activeFloorIndex : "+activeFloorIndex.ToString());

        backgroundSetting.floorIndex = activeFloorIndex;
        Debug.Log("backgroundSetting.floorIndex : " + backgroundSetting.floorIndex.ToString());
    }

    /// <summary>
    /// The parameter hides the field of the same name. imhPngSetting is fetched in AddPng, so this
    /// relies on AddPng having run. ApplyTheme is called even outside IMH mode.
    /// </summary>
    public void SaveImhPngJson(string _dstFilePath)
    {
        // 정보판 png
        if (userPNG == UserPNG.IMH)
        {
            imhPngSetting.imhPngPath = _dstFilePath;
        }
        ThemeController.Instance.ApplyTheme();
    }



    public static Texture2D LoadTexture(string path)
    {
        if (File.Exists(path))
        {
            byte[] pngBytes = File.ReadAllBytes(path);
            // LoadImage resizes the 0x0 texture to the image's dimensions; a missing file gives
            // null instead.
            Texture2D texture = new Texture2D(0, 0);
            texture.LoadImage(pngBytes);
            return texture;
        }
        Debug.Log("FilePathNotExists PNGFileBrowser 170");
        return null;
    }

    public static Sprite ConvertTexture2D(Texture2D texture)
    {
        try
        {
            // A null texture throws on texture.width, which is caught and gives null. The
            // Vector2.zero pivot is the bottom-left corner.
            return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero);
        }
        catch (Exception)
        {
            return null;
        }
    }

    public void ApplyTwoSurfacePNG(string path, ThemeUI2SurfaceController.TWOSURFACE clickedSurfaceType)
    {
        List<List<GameObject>> surfaceNameList = new List<List<GameObject>>();

        // User-PNG types map to the built-in wall or floor object lists. The list for the current
        // model index is then searched for names containing UserPNG.
        if (clickedSurfaceType == ThemeUI2SurfaceController.TWOSURFACE.UserPngWall)
        {
            surfaceNameList = ThemeController.Instance.GetTwoSurfaceObjects(ThemeUI2SurfaceController.TWOSURFACE.Wall);
        }
        else if (clickedSurfaceType == ThemeUI2SurfaceController.TWOSURFACE.UserPngFloor)
        {
            surfaceNameList = ThemeController.Instance.GetTwoSurfaceObjects(ThemeUI2SurfaceController.TWOSURFACE.Floor);
        }

        if (LoadTexture(path) != null)
        {
            int modelInt = ThemeController.Instance.GetCurrentModelCustomIndex();
            for (int i = 0; i < surfaceNameList[modelInt].Count; i++)
            {
                if (surfaceNameList[modelInt][i].name.Contains("UserPNG"))
                {
                    GameObject surfaceObject = surfaceNameList[modelInt][i];
                    // LoadTexture reads the file again on every call, so each matching object gets
                    // its own Texture2D.
                    surfaceObject.GetComponent<MeshRenderer>().material.SetTexture("_BackGround", LoadTexture(path));
                }
            }
        }
    }


    public void ApplyImhPNG(string path)
    {
        GameObject imhObject = ThemeController.Instance.GetImhObject();

        // A missing file falls back to defaultTexture, but the UI and currentImhTexturePath still
        // receive the given path.
        if (LoadTexture(path) != null)
        {
            imhObject.GetComponent<MeshRenderer>().material.SetTexture("_BackGround", LoadTexture(path));
            m_themeUIController.SetInfomationPanelUI(path);
        }
        else
        {
            imhObject.GetComponent<MeshRenderer>().material.SetTexture("_BackGround", defaultTexture);
            m_themeUIController.SetInfomationPanelUI(path);
        }
        currentImhTexturePath = path;
    }

    public void CopyPng(UserPNG userPNG)
    {
        // fileName is cleared at the end, so a second call without a fresh AddPng returns here.
        if (string.IsNullOrEmpty(fileName)) return;
        string dstFolder = Path.Combine(Application.persistentDataPath, GetPngFolderPath(userPNG, clickedAddSurfaceType));

        // destination 폴더가 없는 경우 폴더 생성
        if (!Directory.Exists(dstFolder))
        {
            // This is the same folder AddPng used for _dstFilePath; it is created so the copy has
            // a target. The copy overwrites any existing file of that name.
            Directory.CreateDirectory(dstFolder);
        }

        File.Copy(_srcFilePath, _dstFilePath, true);

        //정보판 JSON stream
        if (userPNG == UserPNG.IMH)
        {
            SaveImhPngJson(_dstFilePath);
        }

        fileName = null;
    }
    /// <summary>
    /// Any combination other than the three listed yields null.
    /// </summary>
    private string GetPngFolderPath(UserPNG userPNG, ThemeUI2SurfaceController.TWOSURFACE surfaceType)
    {
        if(userPNG == UserPNG.TWOSURFACE && surfaceType == ThemeUI2SurfaceController.TWOSURFACE.UserPngWall)
        {
            return wallPngFolder;
        }
        else if(userPNG == UserPNG.TWOSURFACE && surfaceType == ThemeUI2SurfaceController.TWOSURFACE.UserPngFloor)
        {
            return floorPngFolder;
        }
        else if(userPNG == UserPNG.IMH)
        {
            return infomationPngFolder;
        }

        // 예외처리 : 기본 값 또는 다른 폴더 경로 반환
        return null;
    }
}
