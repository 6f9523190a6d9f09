using UnityEngine;
using System.Diagnostics;

public static class GameLog
{
    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    public static void LogMessage(System.Object message)
    {
#if UNITY_EDITOR
        if (GameController.Instance == null || GameController.Instance.m_EnableNativeLogging == false)
        {
            UnityEngine.Debug.Log(message);
        }
        else
        {
            NativeLogger.SendLogToNative("[LOG]:" + message + " -- UnityErrorLogTime: " + Time.time);
        }
#endif
    }

    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    public static void LogErrorMessage(System.Object errorMessage)
    {
#if UNITY_EDITOR
        if (GameController.Instance == null || GameController.Instance.m_EnableNativeLogging == false)
        {
            UnityEngine.Debug.LogError(errorMessage);
        }
        else
        {
            NativeLogger.SendLogToNative("[ERR]:" + errorMessage + " -- UnityErrorLogTime: " + Time.time);
        }
#endif
    }

    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    public static void LogWarningMessage(System.Object warningMessage)
    {
#if UNITY_EDITOR
        if (GameController.Instance == null || GameController.Instance.m_EnableNativeLogging == false)
        {
            UnityEngine.Debug.LogWarning(warningMessage);
        }
        else
        {
            NativeLogger.SendLogToNative("[WARN]:" + warningMessage + " -- UnityWarningLogTime: " + Time.time);
        }
#endif
    }
}
