/*
 * Lets the user adjust metallic, smoothness and alpha for a loaded model's materials as offsets
 * from their original values, and saves or restores them through MaterialDataSerializer on Done or
 * back. LoadSavedMaterialParmeter picks the model, records each material's original values in
 * three flat lists, and applies the saved offsets. SetMetallic, SetSmoothness and SetAlpha add an
 * offset to every original and clamp the result to 0..1. When the serializer's setup flag is
 * raised, Update loads model 0's saved values once and keeps them as the values back restores. The
 * unlit toggle is held in isUnlit and applied through LayoutDataHandler only on setup and on Done.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Collections.Generic;
using TMPro;
using System.Linq;

namespace SRDPlayer.Theme
{
    public class MaterialParamController : MonoBehaviour
    {
        // Public variables
        public SaveDataMaterialParameter saveDataMatParam = new SaveDataMaterialParameter();



        // Private variables
        [SerializeField]
        private Slider m_metalnessSlider;
        [SerializeField]
        private TextMeshProUGUI m_metalnessValue;
        [SerializeField]
        private Slider m_smoothnessSlider;
        [SerializeField]
        private TextMeshProUGUI m_smoothnessValue;
        [SerializeField]
        private Slider m_alphaSlider;
        [SerializeField]
        private TextMeshProUGUI m_alphaValue;
        [SerializeField]
        private Button m_doneButton;
        [SerializeField]
        private Button m_resetParamInitButton;
        public Material shaderMaterial;
        public int indexModelLoadMat;
        /// <summary>
        /// Offsets currently applied on top of each material's original value; -1 until loaded.
        /// </summary>
        private float m_metallic = -1f;
        private float m_smoothness = -1f;
        private float m_alpha = -1f;
        /// <summary>
        /// Offsets read at setup, which are written back and reapplied when the menu is left with
        /// back.
        /// </summary>
        private float m_preMetallic = -1f;
        private float m_preSmoothness = -1f;
        private float m_preAlpha = -1f;
        /// <summary>
        /// One entry per material across all of the model's renderers, in renderer-then-material
        /// order; the Set and InitAllParam loops walk the same order with a running index so that
        /// entries match.
        /// </summary>
        public List<float> m_orgMetallic = new List<float>();
        public List<float> m_orgSmoothness = new List<float>();
        public List<Color> m_orgColor = new List<Color>();
        public Toggle m_UnlitToggle;
        /// <summary>
        /// Unlit choice being edited; preIsUnlit is the value restored and saved on back.
        /// </summary>
        private bool isUnlit;
        private bool preIsUnlit;

        public GameObject UnlitNormal;
        public GameObject UnlitGray;

        // Unity functions

        private void OnEnable()
        {
            Controls.BackButtonPressedAction += GoBack;
            // For a plain model (not a diorama, not a prefab) whose uuid check passes, the toggle
            // starts from its stored unlit state.
            if (!Singleton<LayoutDataHandler>.Instance.CurrentTuple.isDiorama &&
                !Singleton<LayoutDataHandler>.Instance.CurrentTuple.isPrefab && 
                Singleton<LayoutDataHandler>.Instance.CurrentTuple.uuid)
            {
                m_UnlitToggle.isOn = Singleton<LayoutDataHandler>.Instance.CurrentTuple.uuid.IsUnlit;
            }
            // The gray unlit indicator stays shown until UnlitChange swaps in the normal one.
            UnlitNormal.SetActive(false);
            UnlitGray.SetActive(true);

        }
        private void OnDisable()
        {
            Controls.BackButtonPressedAction -= GoBack;
            // Clearing the original-value lists means LoadSavedMaterialParmeter has to run again
            // before the sliders can offset anything after the menu reopens.
            m_UnlitToggle.isOn = false;
            m_orgMetallic.Clear();
            m_orgSmoothness.Clear();
            m_orgColor.Clear();
            UnlitNormal.SetActive(false);
            UnlitGray.SetActive(true);
        }

        private void Update()
        {
            // Only update the UI when this menu is active
            if (!transform.Find("Panel").gameObject.activeSelf)
            {
                return;
            }
            // Only update the values when the menus are initialized
            if (Singleton<MaterialDataSerializer>.Instance.isMaterialAdjustMenuSetup)
            {
                // Runs once per raised flag, which is cleared at the end; the values come from
                // model 0's saved record.
                isUnlit = Singleton<MaterialDataSerializer>.Instance.GetModelSavedMaterialParameter(0).UnlitFlag;
                foreach (FileImportSaveData element in Singleton<FileImportDataSerializer>.Instance.m_DataBlob.m_ExternalModelDataList)
                {
                    // When several entries share the name, the last one wins; with none, isUnlit
                    // keeps the model's saved flag.
                    if (element.modelName == Singleton<ViewerDisplayParent>.Instance.ModelGameObjectList[0].name)
                    {
                        isUnlit = element.isUnlit;
                    }
                }
                // The loaded values are kept as the pre-values that CancelMaterialParam restores.
                preIsUnlit = isUnlit;
                m_preMetallic = Singleton<MaterialDataSerializer>.Instance.GetModelSavedMaterialParameter(0).metallicParm;
                m_preSmoothness = Singleton<MaterialDataSerializer>.Instance.GetModelSavedMaterialParameter(0).smoothnessParm;
                m_preAlpha = Singleton<MaterialDataSerializer>.Instance.GetModelSavedMaterialParameter(0).alphaParm;

                m_metallic = m_preMetallic;
                m_smoothness = m_preSmoothness;
                m_alpha = m_preAlpha;
                // Display it on the UI
                UpdateSliders();
                UpdateTexts();
                // Offsets are applied to the model at indexModelLoadMat.
                SetMaterial();
                ChangeShader();


                Singleton<MaterialDataSerializer>.Instance.isMaterialAdjustMenuSetup = false;
            }
        }

        private void GoBack()
        {
            if (Singleton<MenuController>.Instance.ActiveMenuCategory == MenuCategory.MATERIALSETTINGS)
            {
                // Restores and saves the setup values, then refreshes the UI to show them before
                // returning to single view.
                CancelMaterialParam();
                UpdateSliders();
                UpdateTexts();
                Singleton<MenuController>.Instance.GoToSingleViewMenu();
            }
        }

        /// <summary>
        /// Adds all the listeners for the UI elements.
        /// </summary>
        private void AddListeners()
        {
            m_metalnessSlider.onValueChanged.AddListener(MetallicSliderChanged);
            m_smoothnessSlider.onValueChanged.AddListener(SmoothnessSliderChanged);
            m_alphaSlider.onValueChanged.AddListener(AlphaSliderChanged);
            m_UnlitToggle.onValueChanged.AddListener(SetUseUnlit);
            m_doneButton.onClick.AddListener(ClickedDoneButton);
            m_resetParamInitButton.onClick.AddListener(ClickedResetParamInitButton);
        }

        private void MetallicSliderChanged(float _value)
        {
            // The slider value is an offset, not the final metallic value; for example, an
            // original of 0.3 with slider 0.9 gives 1.2, which is clamped to 1.
            m_metallic = _value;
            SetMetallic(indexModelLoadMat);
            m_metalnessValue.text = m_metallic.ToString("F2");
        }

        private void SmoothnessSliderChanged(float _value)
        {
            m_smoothness = _value;
            SetSmoothness(indexModelLoadMat);
            m_smoothnessValue.text = m_smoothness.ToString("F2");
        }

        private void AlphaSliderChanged(float _value)
        {
            m_alpha = _value;
            SetAlpha(indexModelLoadMat);
            m_alphaValue.text = m_alpha.ToString("F2");
        }

        /// <summary>
        /// Call once before the controls are used; each call adds every listener again.
        /// </summary>
        public void Initialize()
        {
            // Add listeners
            AddListeners();
        }


        public void LoadSavedMaterialParmeter(int modelGameObjectListIndex)
        {
            // With no models loaded nothing changes, including indexModelLoadMat.
            if (Singleton<ViewerDisplayParent>.Instance.ModelGameObjectList.Count < 1)
            {
                return;
            }
            indexModelLoadMat = modelGameObjectListIndex;
            saveDataMatParam = Singleton<MaterialDataSerializer>.Instance.GetModelSavedMaterialParameter(modelGameObjectListIndex);
            // Originals are read from the materials as they are at this call.
            m_orgMetallic.Clear();
            m_orgSmoothness.Clear();
            m_orgColor.Clear();
            GetAllParamInit(modelGameObjectListIndex);
            // On first setup or a reset request, the saved offsets are overwritten with zeros,
            // which leaves materials at their originals; the in-memory offsets and the materials
            // are not touched in this branch.
            if (Singleton<MaterialDataSerializer>.Instance.isInitSaveDataMaterialParameter || saveDataMatParam.resetToDefaultFlag)
            {
                SetMaterialParamToJson(Singleton<ViewerDisplayParent>.Instance.ModelGameObjectList[modelGameObjectListIndex].name, 0f, 0f, 0f);
                // Cleared so that later loads take the saved-offset branch.
                Singleton<MaterialDataSerializer>.Instance.isInitSaveDataMaterialParameter = false;
            }
            else
            {
                m_metallic = Singleton<MaterialDataSerializer>.Instance.GetModelSavedMaterialParameter(modelGameObjectListIndex).metallicParm;
                m_smoothness = Singleton<MaterialDataSerializer>.Instance.GetModelSavedMaterialParameter(modelGameObjectListIndex).smoothnessParm;
                m_alpha = Singleton<MaterialDataSerializer>.Instance.GetModelSavedMaterialParameter(modelGameObjectListIndex).alphaParm;
                SetMaterial();
            }

        }

        public void ResetUI()
        {
            // Resets only the displayed values to 0.5 without firing the handlers; materials and
            // stored offsets are unchanged.
            m_metalnessSlider.SetValueWithoutNotify(0.5f);
            m_smoothnessSlider.SetValueWithoutNotify(0.5f);
            m_alphaSlider.SetValueWithoutNotify(0.5f);
            m_metalnessValue.text = "0.5";
            m_smoothnessValue.text = "0.5";
            m_alphaValue.text = "0.5";
        }

        public bool CheckParamValue(float _value)
        {
            // Inclusive range: 0 and 1 pass, while 1.0001 fails.
            if (_value >= 0f && _value <= 1f)
            {
                return true;
            }
            return false;
        }

        public void GetAllParamInit(int index)
        {
            // Appends without clearing; callers clear the three lists first, as
            // LoadSavedMaterialParmeter does.
            foreach (var renderer in Singleton<ViewerDisplayParent>.Instance.renderersDict[Singleton<ViewerDisplayParent>.Instance.ModelGameObjectList[index]])
            {
                for (int i = 0; i < renderer.materials.Count(); i++)
                {
                    shaderMaterial = renderer.materials[i];
                    m_orgMetallic.Add(shaderMaterial.GetFloat("_Metallic"));
                    m_orgSmoothness.Add(shaderMaterial.GetFloat("_Smoothness"));
                    m_orgColor.Add(shaderMaterial.color);
                }
            }
        }

        public void SetMetallic(int index)
        {
            int i = 0;
            foreach (var renderer in Singleton<ViewerDisplayParent>.Instance.renderersDict[Singleton<ViewerDisplayParent>.Instance.ModelGameObjectList[index]])
            {
                foreach (var mat in renderer.materials)
                {
                    // An exception on one material is caught and the loop moves on to the next;
                    // the running index advances only after a successful write.
                    try
                    {

                        shaderMaterial = mat;
                        float _val = m_orgMetallic[i] + m_metallic;
                        // Clamps to 0..1; for example, an original of 0.4 with offset -0.6 gives
                        // -0.2, which is written as 0.
                        _val = _val <= 0 ? 0 : _val > 1 ? 1 : _val;
                        mat.SetFloat("_Metallic", _val);
                        i++;
                    }
                    catch (Exception)
                    {

                    }
                }
            }
        }

        public void SetSmoothness(int index)
        {
            int i = 0;
            foreach (var renderer in Singleton<ViewerDisplayParent>.Instance.renderersDict[Singleton<ViewerDisplayParent>.Instance.ModelGameObjectList[index]])
            {
                foreach (var mat in renderer.materials)
                {
                    try
                    {

                        shaderMaterial = mat;
                        float _val = m_orgSmoothness[i] + m_smoothness;
                        _val = _val <= 0 ? 0 : _val > 1 ? 1 : _val;
                        mat.SetFloat("_Smoothness", _val);
                        i++;
                    }
                    catch (Exception)
                    {

                    }

                }
            }
        }

        public void SetAlpha(int index)
        {
            int i = 0;
            foreach (var renderer in Singleton<ViewerDisplayParent>.Instance.renderersDict[Singleton<ViewerDisplayParent>.Instance.ModelGameObjectList[index]])
            {
                foreach (var mat in renderer.materials)
                {
                    try
                    {
                        shaderMaterial = mat;
                        // Only alpha is offset, and the original RGB is written back unchanged;
                        // for example, alpha 1 with offset 0.5 gives 1.5, which is clamped to 1.
                        Color _col = m_orgColor[i];
                        _col.a += m_alpha;
                        _col.a = _col.a <= 0 ? 0 : _col.a > 1 ? 1 : _col.a;
                        shaderMaterial.color = _col;
                        i++;
                    }
                    catch (Exception)
                    {

                    }
                }
            }
        }

        public void InitAllParam(int index)
        {
            int i = 0;
            foreach (var renderer in Singleton<ViewerDisplayParent>.Instance.renderersDict[Singleton<ViewerDisplayParent>.Instance.ModelGameObjectList[index]])
            {
                for (int j = 0; j < renderer.materials.Count(); j++)
                {
                    shaderMaterial = renderer.materials[j];
                    // Writes back the captured originals with no offset, in the order they were
                    // captured.
                    shaderMaterial.SetFloat("_Metallic", m_orgMetallic[i]);
                    shaderMaterial.SetFloat("_Smoothness", m_orgSmoothness[i]);
                    shaderMaterial.color = m_orgColor[i];
                    i++;
                }
            }
        }

        private void SetUseUnlit(bool _isunlit)
        {
            // Only records the choice; the shader changes when ChangeShader runs on setup or Done.
            isUnlit = _isunlit;
        }

        private void ChangeShader()
        {
            Singleton<LayoutDataHandler>.Instance.SetShaderOfCurrentElement(isUnlit);
        }

        private void ClickedResetParamInitButton()
        {
            // Restores model 0's originals and zeroes the offsets on screen; nothing is saved
            // until Done.
            InitAllParam(0);
            m_metallic = 0;
            m_smoothness = 0;
            m_alpha = 0;
            UpdateSliders();
            UpdateTexts();
        }

        private void CancelMaterialParam()
        {
            // The record is saved under model 0's name with the pre-values, and those values are
            // then reapplied to the materials.
            saveDataMatParam.modelName = Singleton<ViewerDisplayParent>.Instance.ModelGameObjectList[0].name;
            saveDataMatParam.UnlitFlag = preIsUnlit;
            saveDataMatParam.resetToDefaultFlag = false;
            saveDataMatParam.metallicParm = m_preMetallic;
            saveDataMatParam.smoothnessParm = m_preSmoothness;
            saveDataMatParam.alphaParm = m_preAlpha;
            Singleton<MaterialDataSerializer>.Instance.SaveMaterialParameterToJson(saveDataMatParam);
            m_metallic = m_preMetallic;
            m_smoothness = m_preSmoothness;
            m_alpha = m_preAlpha;
            SetMaterial();

        }

        private void ClickedDoneButton()
        {
            // The current offsets and unlit choice are saved under model 0's name, then applied,
            // and the menu returns to single view.
            saveDataMatParam.modelName = Singleton<ViewerDisplayParent>.Instance.ModelGameObjectList[0].name;
            saveDataMatParam.UnlitFlag = isUnlit;
            saveDataMatParam.resetToDefaultFlag = false;
            saveDataMatParam.metallicParm = m_metallic;
            saveDataMatParam.smoothnessParm = m_smoothness;
            saveDataMatParam.alphaParm = m_alpha;

            Singleton<MaterialDataSerializer>.Instance.SaveMaterialParameterToJson(saveDataMatParam);
            SetMaterial();
            ChangeShader();
            Singleton<MenuController>.Instance.GoToSingleViewMenu();
        }

        private void UpdateSliders()
        {
            // Without-notify setters, so refreshing the UI does not run the material handlers
            // again.
            m_UnlitToggle.SetIsOnWithoutNotify(isUnlit);
            m_metalnessSlider.SetValueWithoutNotify(m_metallic);
            m_smoothnessSlider.SetValueWithoutNotify(m_smoothness);
            m_alphaSlider.SetValueWithoutNotify(m_alpha);
        }

        private void UpdateTexts()
        {
            m_metalnessValue.text = m_metallic.ToString("F2");
            m_smoothnessValue.text = m_smoothness.ToString("F2");
            m_alphaValue.text = m_alpha.ToString("F2");
        }

        private void SetMaterial()
        {
            SetMetallic(indexModelLoadMat);
            SetSmoothness(indexModelLoadMat);
            SetAlpha(indexModelLoadMat);
        }

        private void SetMaterialParamToJson(string _modelName, float _metallic, float _smoothness, float _alpha)
        {
            // The unlit and reset flags in saveDataMatParam are left as they are; only the name
            // and the three values change.
            saveDataMatParam.modelName = _modelName;
            saveDataMatParam.metallicParm = _metallic;
            saveDataMatParam.smoothnessParm = _smoothness;
            saveDataMatParam.alphaParm = _alpha;
            Singleton<MaterialDataSerializer>.Instance.SaveMaterialParameterToJson(saveDataMatParam);
        }

        public void UnlitChange()
        {
            // Swaps the indicator objects that OnEnable and OnDisable set back to gray.
            UnlitNormal.SetActive(true);
            UnlitGray.SetActive(false);
        }
    }
}
