/*
 * Before the first scene loads, switches off Unity Analytics and performance reporting. In Awake
 * it turns all Debug logging off while m_disableLogs is checked.
 */
using UnityEngine;
using UnityEngine.Analytics;

public class DebugLogDisabler : MonoBehaviour
{
    [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
    public static void OnRuntimeMethodLoad()
    {
        Analytics.enabled = false;
        Analytics.deviceStatsEnabled = false;
        Analytics.limitUserTracking = true;
        Analytics.initializeOnStartup = false;
        PerformanceReporting.enabled = false;
    }
    [Header("Logs will always be ENABLED in Editor. The checkbox is only for RUNTIME")]
    [SerializeField]
    private bool m_disableLogs = true;

    void Awake()
    {
        Debug.unityLogger.logEnabled = !m_disableLogs;
    }
}
