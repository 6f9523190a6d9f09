/*
 * Lays out one option-menu entry, chosen by its GameObject name, from the SR display type that
 * Controls.SRTypeCheck reports, its own demo flags and the shared MenuController state.
 * EnableOrDisableOption is the only public step: it applies the per-model flag first, then the
 * demo-play and demo-preview layouts, then one of three view layouts when the single-view options
 * menu is active. A shown entry is activated, coloured through two textFader_tm references and
 * placed at a fixed base plus differPostion times its slot index. A hidden entry is deactivated
 * and can hand its world position to MoveSlot. Every placement also bumps
 * MenuController.Instance.menuObjectCount, a counter that all entries share through the singleton.
 */
using System;
using UnityEngine;
using nUtil;
using System.Collections.Generic;

namespace SRDPlayer.Utils
{
    /// <summary>
    /// Shows, hides and stacks one option-menu entry by its GameObject name, the display model and
    /// the current viewing mode.
    /// </summary>
    public class OptionEnabler : MonoBehaviour
    {
        /// <summary>
        /// Read only when SRTypeCheck returns SR1; false makes EnableOrDisableOption hide the entry
        /// through MoveSloter before any layout runs.
        /// </summary>
        [SerializeField]
        private bool enableForSR1;
        /// <summary>
        /// Used for every display type other than SR1, as the else branch of the model check.
        /// </summary>
        [SerializeField]
        private bool enableForSR2;
        /// <summary>
        /// Step between stacked entries; slot n sits at the base offset plus n times this value.
        /// </summary>
        public Vector3 differPostion = new Vector3(0, -0.011f, 0);
        /// <summary>
        /// When true, EnableOrDisableOption runs SetDemoPlayOptionMenu after the per-model flag has
        /// been applied.
        /// </summary>
        public bool DemoPlayEnable;
        /// <summary>
        /// Checked after DemoPlayEnable, so if both are set the preview layout has the last word on
        /// every entry that both switches handle.
        /// </summary>
        public bool DemoPreviewEnable;

        /// <summary>
        /// Gets the first colour of each pair through oneValue; EnableTexts and both disable
        /// methods use it with no null check, so it must be assigned.
        /// </summary>
        [SerializeField]
        private textFader_tm text1;
        /// <summary>
        /// Gets the second colour of each pair; it must be assigned for the same reason as text1.
        /// </summary>
        [SerializeField]
        private textFader_tm text2;
        /// <summary>
        /// Optional target that takes over this entry's world position when MoveSloter hides the
        /// entry; when it is null, the entry only hides.
        /// </summary>
        [SerializeField]
        private GameObject MoveSlot;
        /// <summary>
        /// The enable colours keep the first text half transparent and the second fully opaque; the
        /// disable colours grey both out.
        /// </summary>
        private Color m_enableColor1 = new Color(1, 1, 1, 0.5019608f);
        /// <summary>
        /// Fully opaque white, unlike m_enableColor1 whose alpha is about one half.
        /// </summary>
        private Color m_enableColor2 = new Color(1, 1, 1, 1);
        private Color m_disableColor1 = new Color(0.4f, 0.4f, 0.4f, 0.5f);
        private Color m_disableColor2 = new Color(0.4f, 0.4f, 0.4f, 0.5f);
        private Color m_disableColor3 = new Color(0f, 0f, 0f, 0f);
       [SerializeField]
        public List<GameObject> ExploreViewOptionsGameObjectList;
        [SerializeField]
        public List<GameObject> SingleViewOptionsGameObjectList;
        /// <summary>
        /// Anchors for the demo layouts, read by index 0 to 2; RealityCreation and the non-SR1
        /// ExitDemoMode need at least three elements or the indexer throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        [SerializeField]
        public List<GameObject> DemoPlayOptionsGameObjectList;

        /// <summary>
        /// Every entry's Start zeroes the same singleton counter, so whichever entry starts last
        /// sets the value the first layout pass begins from.
        /// </summary>
        void Start()
        {
            // Resets the shared slot counter that SetTransformPostion increments for each placed
            // entry.
            MenuController.Instance.menuObjectCount=0;
        }

        /// <summary>
        /// Slot order for the single-model view; entries that are not shown hand their position to
        /// MoveSlot and hide.
        /// </summary>
        private void SetSingleViewOptionMenu()
        {
            // Cases compare the name exactly and are case-sensitive; an entry whose name matches
            // no case keeps whatever the per-model flag gave it.
            switch (gameObject.name)
            {
                // Visible entries take slots 0 to 12 in this order; with the default step, slot 0
                // sits at local y -0.402 and slot 12 at -0.534.
                case "Reset Model Composition":
                    {
                        EnableTexts();
                        SetTransformPostion(0);
                        break;
                    }
                case "Auto Turn On/Off":
                    {
                        EnableTexts();
                        SetTransformPostion(1);
                        break;
                    }
                case "ModelOrientation":
                    {
                       EnableTexts();
                       SetTransformPostion(2);
                        break;
                    }
                case "Set Model Composition":
                    {
                       EnableTexts();
                       SetTransformPostion(3);
                        break;
                    }
                case "AnimationControlPanel":
                    {
                        EnableTexts();
                        SetTransformPostion(4);
                        break;
                    }
                case "Change Model Background":
                    {
                        EnableTexts();
                        SetTransformPostion(5);
                        break;
                    }
                case "Tag Select":
                    {
                       EnableTexts();
                       SetTransformPostion(6);
                        break;
                    }
                case "Remove":
                    {
                        EnableTexts();
                        SetTransformPostion(7);
                        break;
                    }
                case "Add Model For Diorama":
                    {
                        EnableTexts();
                        SetTransformPostion(8);
                        break;
                    }
                // Edit mode is hidden in single view, and MoveSlot, if set, takes its place.
                case "DioramaEditMode":
                    {
                        MoveSloter();
                        break;
                    }
                case "Set Infomation Panel":
                    {
                        EnableTexts();
                        SetTransformPostion(9);
                        break;
                    }
                case "Surface Adjustment":
                    {
                        EnableTexts();
                        SetTransformPostion(10);
                        break;
                    }
               // SR1 does not show this entry, so ExitApplication moves up into slot 11.
               case "UsageEnvironmentSetting":
                    {
                        // SRTypeCheck is called again here rather than cached, so the display type
                        // is read fresh on each layout pass.
                        if (Controls.SRTypeCheck() == Controls.SRDType.SR1)
                        {
                            MoveSloter();
                            break;
                        }

                        EnableTexts();
                        SetTransformPostion(11);
                        break;
                    }
               case "ExitDioramaEditMode":
                    {
                        MoveSloter();
                        break;
                    }
                // Takes slot 11 on SR1 and slot 12 otherwise, always one below the last visible
                // entry.
                case "ExitApplication":
                    {
                        if (Controls.SRTypeCheck() == Controls.SRDType.SR1)
                        {
                            EnableTexts();
                            SetTransformPostion(11);
                            break;
                        }

                        EnableTexts();
                        SetTransformPostion(12);
                        break;
                    }
            }
        }
        /// <summary>
        /// Slot order for diorama view without edit mode; auto turn, orientation, animation and
        /// surface entries are hidden.
        /// </summary>
        private void SetMultiViewOptionMenu()
        {
            // The slot numbers run 0 to 9 with no gaps, so the hidden entries leave no holes in
            // the stacked list.
            switch (gameObject.name)
            {
                case "Reset Model Composition":
                    {
                        EnableTexts();
                        SetTransformPostion(0);
                        break;
                    }
                case "Auto Turn On/Off":
                    {
                        MoveSloter();
                        break;
                    }
                case "ModelOrientation":
                    {
                        MoveSloter();
                        break;
                    }
                case "Set Model Composition":
                    {
                        EnableTexts();
                        SetTransformPostion(1);
                        break;
                    }
                case "AnimationControlPanel":
                    {
                        MoveSloter();
                        break;
                    }
                case "Change Model Background":
                    {
                        EnableTexts();
                        SetTransformPostion(2);
                        break;
                    }
                case "Tag Select":
                    {
                        EnableTexts();
                        SetTransformPostion(3);
                        break;
                    }
                case "Remove":
                    {
                        EnableTexts();
                        SetTransformPostion(4);
                        break;
                    }
                case "Add Model For Diorama":
                    {
                        EnableTexts();
                        SetTransformPostion(5);
                        break;
                    }
                // In this layout the edit-mode entry is shown at slot 6, which is how edit mode is
                // reached from the diorama menu.
                case "DioramaEditMode":
                    {
                        EnableTexts();
                        SetTransformPostion(6);
                        break;
                    }
                case "Set Infomation Panel":
                    {
                        EnableTexts();
                        SetTransformPostion(7);
                        break;
                    }
                case "Surface Adjustment":
                    {
                        MoveSloter();
                        break;
                    }
               case "UsageEnvironmentSetting":
                    {
                        // On SR1 this entry hides, and ExitApplication then reuses slot 8 directly
                        // below Set Infomation Panel at slot 7.
                        if (Controls.SRTypeCheck() == Controls.SRDType.SR1)
                        {
                            MoveSloter();
                            break;
                        }

                        EnableTexts();
                        SetTransformPostion(8);
                        break;
                    }
               case "ExitDioramaEditMode":
                    {
                        MoveSloter();
                        break;
                    }
                // Ends at slot 8 on SR1 and slot 9 otherwise, one below UsageEnvironmentSetting
                // when that entry is shown.
                case "ExitApplication":
                    {
                        if (Controls.SRTypeCheck() == Controls.SRDType.SR1)
                        {
                            EnableTexts();
                            SetTransformPostion(8);
                            break;
                        }

                        EnableTexts();
                        SetTransformPostion(9);
                        break;
                    }
            }
        }
        /// <summary>
        /// Edit mode leaves only reset, remove, add, exit-edit and exit entries; the others hide.
        /// </summary>
        private void SetMultiViewOptionMenuForEdit()
        {
            // Only five slots are used here, 0 to 4, with ExitDioramaEditMode at slot 3 just above
            // ExitApplication.
            switch (gameObject.name)
            {
                case "Reset Model Composition":
                    {
                        EnableTexts();
                        SetTransformPostion(0);
                        break;
                    }
                case "Auto Turn On/Off":
                    {
                        MoveSloter();
                        break;
                    }
                case "ModelOrientation":
                    {
                        MoveSloter();
                        break;
                    }
                case "Set Model Composition":
                    {
                        MoveSloter();
                        break;
                    }
                case "AnimationControlPanel":
                    {
                        MoveSloter();
                        break;
                    }
                case "Change Model Background":
                    {
                        MoveSloter();
                        break;
                    }
                case "Tag Select":
                    {
                        MoveSloter();
                        break;
                    }
                case "Remove":
                    {

                        // With one model or fewer, Remove stays visible in its slot but greyed
                        // out.
                        if (MenuController.Instance.flag_EditDiorama && ViewerDisplayParent.Instance.ModelGameObjectList.Count <= 1)
                        {
                            // The entry is still activated and placed below, so it takes up slot 1
                            // while greyed out instead of leaving a gap.
                            DisableTexts_ForDiorama();
                        }
                        else
                        {
                             EnableTexts();
                        }    
                        // The slot is the same whether the entry is enabled or greyed out, so the
                        // rows below never shift as the model count changes.
                        SetTransformPostion(1);
                        break;
                    }
                case "Add Model For Diorama":
                    {
                        // At three models or more, Add is greyed out, which caps the diorama at
                        // three.
                        if (MenuController.Instance.flag_EditDiorama && ViewerDisplayParent.Instance.ModelGameObjectList.Count >= 3)
                        {
                            // Example: with three models in the list, Count >= 3 holds and the
                            // entry is greyed; with two, EnableTexts restores the normal colours.
                            DisableTexts_ForDiorama();
                        }
                        else
                        {
                             EnableTexts();
                        }
                        SetTransformPostion(2);
                        break;
                    }
                case "DioramaEditMode":
                    {
                        MoveSloter();
                        break;
                    }
                case "Set Infomation Panel":
                    {
                        MoveSloter();
                        break;
                    }
                case "Surface Adjustment":
                    {
                        MoveSloter();
                        break;
                    }
               case "UsageEnvironmentSetting":
                    {
                        MoveSloter();
                        break;
                    }
               case "ExitDioramaEditMode":
                    {
                        // Shown only in this edit layout; the single and multi layouts hide it
                        // through MoveSloter.
                        EnableTexts();
                        SetTransformPostion(3);
                        break;
                    }
                // Placed, and the counter reset, and then hidden at once, so the application
                // cannot be exited while editing.
                case "ExitApplication":
                    {
                        EnableTexts();
                        SetTransformPostion(4);
                        this.gameObject.SetActive(false);
                        break;
                    }
            }
        }

        /// <summary>
        /// Demo play shows only the display-adjustment entries, positioned over the anchors in
        /// DemoPlayOptionsGameObjectList.
        /// </summary>
        private void SetDemoPlayOptionMenu()
        {
            // Positions here copy world positions from the anchors, so the entry lines up with an
            // anchor whatever its own parent is, and the slot counter is not touched.
            switch (gameObject.name)
            {
                // Deactivated directly instead of through MoveSloter, so MoveSlot is left where it
                // is for these demo entries.
                case "ChangeDemoSet":
                   {
                       gameObject.SetActive(false);
                       break;
                   }
                case "EditDemoList":
                   {
                       gameObject.SetActive(false);
                       break;
                   }
                case "DemoSettings":
                    {
                        gameObject.SetActive(false);
                        break;
                    }
                case "UsageEnvironmentSetting":
                    {
                        // On SR1 this entry hides, which leaves anchor 0 free for ExitDemoMode.
                        if (Controls.SRTypeCheck() == Controls.SRDType.SR1)
                        {
                            gameObject.SetActive(false);
                            break;
                        }
                        EnableTexts();
                        transform.position = DemoPlayOptionsGameObjectList[0].transform.position;
                        break;
                    }
                case "CrosstalkAdjustment":
                    {
                        EnableTexts();
                        // Needs DemoPlayOptionsGameObjectList to hold at least two elements.
                        transform.position = DemoPlayOptionsGameObjectList[1].transform.position;
                        break;
                    }
                case "RealityCreation":
                    {
                        EnableTexts();
                        transform.position = DemoPlayOptionsGameObjectList[2].transform.position;
                        break;
                    }
                // On SR1 the exit entry takes the first anchor; otherwise it sits one step below
                // the third anchor.
                case "ExitDemoMode":
                    {
                        if(Controls.SRTypeCheck() == Controls.SRDType.SR1)
                        {
                            EnableTexts();
                            transform.position = DemoPlayOptionsGameObjectList[0].transform.position;
                             break;
                        }
                        else
                        {
                            EnableTexts();
                            // Uses localPosition, unlike the other cases, so differPostion is
                            // added in the parent's space.
                            transform.localPosition= DemoPlayOptionsGameObjectList[2].transform.localPosition + differPostion;
                            // Example: an anchor at local (0, -0.2, 0) with the default step puts
                            // the exit entry at local (0, -0.211, 0).
                            break;
                        }
                    }
            }
        }
        /// <summary>
        /// Demo preview hides every entry except ExitDemoMode, which always takes the first anchor.
        /// </summary>
        private void SetDemoPreviewOptionMenu()
        {
            // Reuses the demo-play anchor list, so anchor 0 must be assigned for preview mode too.
            switch (gameObject.name)
            {
                case "ChangeDemoSet":
                   {
                       gameObject.SetActive(false);
                       break;
                   }
                case "EditDemoList":
                   {
                       gameObject.SetActive(false);
                       break;
                   }
                case "DemoSettings":
                    {
                        gameObject.SetActive(false);
                        break;
                    }
                case "UsageEnvironmentSetting":
                    {
                        gameObject.SetActive(false);
                        break;
                    }
                case "CrosstalkAdjustment":
                    {
                        gameObject.SetActive(false);
                        break;
                    }
                case "RealityCreation":
                    {
                        gameObject.SetActive(false);
                        break;
                    }
                case "ExitDemoMode":
                    {
                        // Both branches activate the entry and copy anchor 0's world position, so
                        // the display type makes no difference in preview.
                        if(Controls.SRTypeCheck() == Controls.SRDType.SR1)
                        {
                            EnableTexts();
                            transform.position = DemoPlayOptionsGameObjectList[0].transform.position;
                             break;
                        }
                        else
                        {
                            EnableTexts();
                            transform.position= DemoPlayOptionsGameObjectList[0].transform.position;
                            break;
                        }
                    }
            }
        }

        /// <summary>
        /// Entry point. Model flags apply first, then the demo-mode and view-mode layouts, which
        /// may override visibility and position.
        /// </summary>
        public void EnableOrDisableOption()
        {
            // Applies the per-model flag first; a later layout that calls EnableTexts reactivates
            // the entry, so the layouts override this flag.
            if(Controls.SRTypeCheck() == Controls.SRDType.SR1)
            {
                 if (enableForSR1)
                       EnableTexts();
                   else
                       MoveSloter();
            }
            else
            {
                if (enableForSR2)
                       EnableTexts();
                   else
                       MoveSloter();
            }
            // The demo and view layouts are not exclusive; any that run later overwrite earlier
            // placement.
            if (DemoPlayEnable)
            {
                // Runs before the view layouts, so a demo entry that also matches a view-layout
                // name is placed again by that layout.
                SetDemoPlayOptionMenu();
            }
            if(DemoPreviewEnable)
            {
                SetDemoPreviewOptionMenu();
            }
            // In any other menu category only the model flag and the demo layouts apply, and no
            // slot positions are assigned here.
            if (MenuController.Instance.ActiveMenuCategory == MenuCategory.SINGLEVIEWOPTIONSMENU)
            {
                // The edit flag is checked before diorama mode, so edit mode wins when both hold.
                if (MenuController.Instance.flag_EditDiorama)
                {
                    SetMultiViewOptionMenuForEdit();
                }
                else
                {
                    // Diorama mode uses the multi-view layout; return skips the single-view
                    // layout.
                    if (MenuController.Instance.check_DioramaMode())
                    {
                        SetMultiViewOptionMenu();
                        return;
                    }
                    // Reached only outside both edit mode and diorama mode.
                    SetSingleViewOptionMenu();
                }
            }
        }
        /// <summary>
        /// Activates the object as well as colouring it, which undoes an earlier MoveSloter in the
        /// same pass; MoveSlot stays where that call moved it.
        /// </summary>
        private void EnableTexts()
        {
            this.gameObject.SetActive(true);
            text1.oneValue = m_enableColor1;
            text2.oneValue = m_enableColor2;
        }
        private void DisableTexts()
        {
            text1.oneValue = m_disableColor1;
            text2.oneValue = m_disableColor2;
        }
        /// <summary>
        /// Like DisableTexts, but also makes sure the entry is active so it stays visible while
        /// greyed out.
        /// </summary>
        private void DisableTexts_ForDiorama()
        {
            // Activation matters because MoveSloter may have hidden the entry earlier in the same
            // pass.
            this.gameObject.SetActive(true);
            text1.oneValue = m_disableColor1;
            text2.oneValue = m_disableColor2;
        }
        /// <summary>
        /// Hides this entry and, if MoveSlot is set, moves MoveSlot to the place this entry held.
        /// </summary>
        private void MoveSloter()
        {
            // World position is copied before the entry is deactivated, so MoveSlot lands on this
            // entry's current spot.
            if (MoveSlot != null)
            {
                MoveSlot.transform.position = this.transform.position;
            }
            this.gameObject.SetActive(false);
        }
        /// <summary>
        /// num is the slot index, where 0 is the top position; the counter is incremented but never
        /// read here, so the position depends on num alone.
        /// </summary>
        private void SetTransformPostion(int num)
        {
               gameObject.transform.localPosition =Vector3.zero;
               // Example: slot 3 gives y = -0.402 + 3 × -0.011 = -0.435.
               gameObject.transform.localPosition = new Vector3(0, -0.402f, 0) + differPostion * num;
               // Counts the entries placed since the last reset; each SetTransformPostion call
               // adds one, whatever slot it uses.
               MenuController.Instance.menuObjectCount++;
               // The exit entries are always last, so they reset the counter for the next layout
               // pass.
               if (gameObject.name == "ExitApplication" || gameObject.name == "ExitDemoMode") 
               {
                 // Example: in single view on a non-SR1 display, slots 0 to 12 add thirteen and
                 // ExitApplication then sets the count back to zero.
                 MenuController.Instance.menuObjectCount = 0;
               }
        }
     }
}
