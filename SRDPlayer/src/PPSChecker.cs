/*
 * Holds one static method whose empty body makes any call do nothing.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

public class PPSChecker {

    /// <summary>
    /// Without an access modifier this is private, callable only inside this class.
    /// </summary>
    static void CheckPPS() {
    }
}
