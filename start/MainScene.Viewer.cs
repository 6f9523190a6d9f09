using UnityEngine;
using UnityEngine.UI;
using static Start.SceneKit;

namespace Start
{
    // Single view's part of the main scene: the toasts, the UI highlighter and the panels of the
    // viewer's menus (animation, orientation, material).
    public static partial class MainScene
    {
        static void BuildViewer()
        {
            BuildToasts();
            var menus = Find<MenuController>();
            menus.gameObject.AddComponent<UiElementHighlighter>().m_EventSystem = Find<UnityEngine.EventSystems.EventSystem>();
        }

        // Every toast the code shows: it hides itself after a while (DisableAfter); those the code
        // writes a message into carry SetToastMessage and its text.
        static void BuildToasts()
        {
            var scale = Find<ScaleSizeToastMessages>();
            scale.m_ScaleSizeToast = Toast("ScaleSizeToast", scale.transform, true);
            var diorama = Find<DioramaToastMessages>();
            diorama.m_DioramaLoadingToast = Toast("DioramaLoadingToast", diorama.transform, true);
            diorama.m_DioramaSaveDoneToast = Toast("DioramaSaveDoneToast", diorama.transform, true);
            diorama.m_DioramaCautionToast = Toast("DioramaCautionToast", diorama.transform, true);
            var demo = Find<DemoModeToastMessages>();
            demo.m_CreateDemoToast = Toast("CreateDemoToast", demo.transform, false);
            demo.m_DemoPlay = Toast("DemoPlayToast", demo.transform, true);
            demo.m_DemoNameSaved = Toast("DemoNameSavedToast", demo.transform, true);
            demo.m_ReorderDone = Toast("ReorderDoneToast", demo.transform, false);
            demo.m_DeleteDone = Toast("DeleteDoneToast", demo.transform, false);
            demo.m_ExitDemo = Toast("ExitDemoToast", demo.transform, false);
            demo.m_demoDelete = Toast("DemoDeleteToast", demo.transform, false);
            var menus = Find<MenuController>();
            menus.loadingCancelledToastMessage = Toast("LoadingCancelledToast", menus.transform, false);
            menus.setModelCompositionToast = Toast("SetModelCompositionToast", menus.transform, false);
            var keylock = Find<KeylockController>();
            keylock._passwordSetToast = Toast("PasswordSetToast", keylock.transform, false);
            keylock._passwordResetToast = Toast("PasswordResetToast", keylock.transform, false);
        }

        static GameObject Toast(string name, Transform parent, bool message)
        {
            GameObject toast = UiGo(name, parent, false);
            toast.AddComponent<DisableAfter>()._canvasGroup = toast.AddComponent<CanvasGroup>();
            if (message)
            {
                Set(toast.AddComponent<SetToastMessage>(), "m_ToastMessage", Add<Text>("Message", toast.transform));
            }
            return toast;
        }
    }
}
