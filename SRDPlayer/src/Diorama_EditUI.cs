/*
 * Drives an edit overlay that shows up to three model thumbnails and a bounding box per model
 * while diorama editing is on in the single-view menu. Each frame, Update decides whether the
 * overlay is visible from the menu controller, the save panel and the addModeling flag. The first
 * frame it is visible, it builds thumbnails and boxes from viewerDisplayParent's model list; while
 * hidden, it tears them down. Slot i in Image, ModelText, ModelCanvasParent and ModelBoundingBox
 * refers to the same model. LineRendererEnable toggles a box's lines, and SelectEditModel moves
 * the highlight and the visible box to another model.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Localization = UnityEngine.Localization;

public class Diorama_EditUI : Singleton<Diorama_EditUI>
{
    public GameObject EditUICanvas;
    public DioramaDataSerializer DDSerializer;
    public ViewerDisplayParent viewerDisplayParent;

    public GameObject[] Image;
    public TextMeshProUGUI[] ModelText;
    public GameObject[] ModelCanvasParent;

    public List<GameObject> ModelBoundingBox;
    /// <summary>
    /// False until slots and boxes are built for the current showing of the overlay; reset while
    /// hidden so the next showing rebuilds them.
    /// </summary>
    bool canvascheckflg;

    /// <summary>
    /// Slot whose box is currently visible; HideModelBoundingBox and SelectEditModel use it to find
    /// the box to hide.
    /// </summary>
    public int HighLightedIndex;

    public GameObject SaveDioramaPanel;
    public bool addModeling;

    void Start()
    {
        EditUICanvas.SetActive(false);
        canvascheckflg = false;
        // Clears exactly three slots, so Image, ModelText and ModelCanvasParent each need at least
        // three entries.
        for (int i = 0; i < 3; i++)
        {
            Image[i].GetComponent<Image>().sprite = null;
            Image[i].GetComponent<Image>().color = Color.clear;
            ModelText[i].SetText("");
            ModelCanvasParent[i].SetActive(false);

            //ハイライト解除
            Image[i].GetComponent<UI_Highlight>().DeHighlight();
        }

        ModelBoundingBox = new List<GameObject>();
    }

    void Update()
    {

        if (Singleton<MenuController>.Instance.flag_EditDiorama == true
         && Singleton<MenuController>.Instance.ActiveMenuCategory == MenuCategory.SINGLEVIEW
         && SaveDioramaPanel.activeSelf == false
         && addModeling==false
            )
        {
            EditUICanvas.SetActive(true);
        }
        else
        {
            //EditUIがアクティブでない場合init
            EditUICanvas.SetActive(false);

            // This branch runs every frame the overlay is hidden; after the first such frame the
            // list is empty, so only this flag reset repeats.
            canvascheckflg = false;
            for (int i = 0; i < ModelBoundingBox.Count; i++)
            {
                Image[i].GetComponent<Image>().sprite = null;
                Image[i].GetComponent<Image>().color = Color.clear;
                ModelText[i].SetText("");
                ModelCanvasParent[i].SetActive(false);

                //ハイライト解除
                Image[i].GetComponent<UI_Highlight>().DeHighlight();

                // Boxes come from ReScaleBound.SetBoundingBox and are destroyed here rather than
                // just hidden.
                Destroy(ModelBoundingBox[i]);
            }

            ModelBoundingBox.Clear();
            ModelBoundingBox = new List<GameObject>();
        }

        //Panelがアクティブ＆チェックフラグがオフ
        if (EditUICanvas.activeSelf == true && canvascheckflg == false)
        {
            // Only the first three models get a slot; stopping at three boxes keeps each box index
            // equal to its model index.
            for (int i = 0; i < viewerDisplayParent.ModelGameObjectList.Count; i++)
            {
                if (ModelBoundingBox.Count >= 3)
                {
                    break;
                }
                // Stripping the "(Clone)" suffix and mapping three prefab names gives the
                // thumbnail and label name, e.g. "RotateTrex(Clone)" becomes "Trex".
                string modelName = viewerDisplayParent.ModelGameObjectList[i].name.Replace("(Clone)", "");

                switch (modelName)
                {
                    case "RotateTrex":
                        modelName = "Trex";
                        break;
                    case "RotateEV Car":
                        modelName = "EV Car";
                        break;
                    case "KartonCity":
                        modelName = "City";
                        break;
                }

                //サムネ判定
                if (GridViewCameraScreenshotHandler.DoesTextureExist(modelName))
                {
                    // A model without a saved thumbnail keeps an empty, transparent, inactive slot
                    // but still gets a bounding box below.
                    Texture2D texture = GridViewCameraScreenshotHandler.LoadTexture(modelName);
                    Image[i].GetComponent<Image>().sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero);
                    Image[i].GetComponent<Image>().color = Color.white;
                    ModelText[i].SetText(modelName);
                    ModelCanvasParent[i].SetActive(true);
                }

                //バウンディングボックスを表示
                ModelBoundingBox.Add(Singleton<ReScaleBound>.Instance.SetBoundingBox(viewerDisplayParent.ModelGameObjectList[i].gameObject));
            }

            //ハイライト
            HighLightedIndex = viewerDisplayParent.SelectedGameObjectIndex;
            // SelectedGameObjectIndex must be below three and below the number of boxes built, or
            // this indexing fails.
            Image[viewerDisplayParent.SelectedGameObjectIndex].GetComponent<UI_Highlight>().Highlight();

            //新しいボックスの表示
            LineRendererEnable(ModelBoundingBox, true, viewerDisplayParent.SelectedGameObjectIndex);

            // Later frames then take the lighter branch that only refreshes the highlight.
            canvascheckflg = true;
        }
        else if (EditUICanvas.activeSelf == true)
        {
            //ハイライト切り替え
            for (int i = 0; i < ModelBoundingBox.Count; i++)
            {
                //ハイライト解除
                Image[i].GetComponent<UI_Highlight>().DeHighlight();

                //バウンディングボックスを非表示
                LineRendererEnable(ModelBoundingBox, false, i);
            }

            // All slots are dehighlighted and all boxes hidden first, then the current selection
            // is reapplied, so a selection changed elsewhere appears on the next frame.
            HighLightedIndex = viewerDisplayParent.SelectedGameObjectIndex;
            Image[HighLightedIndex].GetComponent<UI_Highlight>().Highlight();

            //ハイライト中のボックスだけ表示
            LineRendererEnable(ModelBoundingBox, true, HighLightedIndex);
        }


    }

    /// <summary>
    /// A targetIndex of 100 means every box in the list; any other value addresses one box.
    /// Enabling turns the renderer on, then sets the material's _alpha to 1; disabling sets _alpha
    /// to 0 before turning the renderer off.
    /// </summary>
    public void LineRendererEnable(List<GameObject> boxes, bool judge, int targetIndex = 100)
    {
        if (targetIndex == 100)
        {
            //すべて表示
            for (int i = 0; i < boxes.Count; i++)
            {
                LineRenderer[] lines = boxes[i].GetComponentsInChildren<LineRenderer>();
                for (int j = 0; j < lines.Length; j++)
                {
                    if (judge == true)
                    {
                        lines[j].enabled = true;
                        lines[j].material.SetFloat("_alpha", 1f);
                    }
                    else
                    {
                        lines[j].material.SetFloat("_alpha", 0f);
                        lines[j].enabled = false;
                    }
                }
            }
        }
        else
        {
            LineRenderer[] lines = boxes[targetIndex].GetComponentsInChildren<LineRenderer>();
            for (int j = 0; j < lines.Length; j++)
            {
                if (judge == true)
                {
                    lines[j].enabled = true;
                    lines[j].material.SetFloat("_alpha", 1f);
                }
                else
                {
                    lines[j].material.SetFloat("_alpha", 0f);
                    lines[j].enabled = false;
                }
            }
        }
    }

    /// <summary>
    /// Hides only the highlighted box; the others are already hidden by Update or SelectEditModel.
    /// </summary>
    public void HideModelBoundingBox()
    {
        //ハイライト中の箱を非表示
        LineRendererEnable(ModelBoundingBox, false, HighLightedIndex);
    }

    /// <summary>
    /// The old slot and box are cleared using the old indices before SelectedGameObjectIndex is
    /// overwritten. The method then stores the new model's name, shows a toast, and turns on the
    /// new slot and box.
    /// </summary>
    public void SelectEditModel(int ModelNum)
    {
        //現在のハイライト解除
        Image[viewerDisplayParent.SelectedGameObjectIndex].GetComponent<UI_Highlight>().DeHighlight();

        //現在のハイライト削除
        LineRendererEnable(ModelBoundingBox, false, HighLightedIndex);

        //新しいハイライトの番号
        viewerDisplayParent.SelectedGameObjectIndex = ModelNum;

        //加工判定用モデル名をセット
        viewerDisplayParent.SelectedGameObject = (viewerDisplayParent.ModelGameObjectList[viewerDisplayParent.SelectedGameObjectIndex]).name;

        // Same name mapping as in Update, here used for the toast text.
        string modelText = viewerDisplayParent.SelectedGameObject.Replace("(Clone)", "");
        switch (modelText)
        {
            case "RotateTrex":
                modelText = "Trex";
                break;
            case "RotateEV Car":
                modelText = "EV Car";
                break;
            case "KartonCity":
                modelText = "City";
                break;
        }

        //モデルが選択されたと表示する
        Singleton<ScaleSizeToastMessages>.Instance.EnableToastMessages(ScaleSizeToast.SELECT_MODEL, modelText);

        //新しいハイライト
        HighLightedIndex = viewerDisplayParent.SelectedGameObjectIndex;
        Image[viewerDisplayParent.SelectedGameObjectIndex].GetComponent<UI_Highlight>().Highlight();

        //新しいハイライトの表示
        LineRendererEnable(ModelBoundingBox, true, HighLightedIndex);


    }


}
