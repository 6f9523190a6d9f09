/*
 * Builds a private input action set on wake, routes each performed Fire action to a handler that
 * loads OptionD, and on destroy unhooks, disables and disposes that set.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

/// <summary>
/// Any confirm press in this scene loads the "OptionD" scene.
/// </summary>
public class FocusBehavior : MonoBehaviour
{
    private SRDInputActions _gameInputs;

    void Awake()
    {
        _gameInputs = new SRDInputActions();

        // Only performed is hooked, so started and canceled never trigger a load.
        _gameInputs.Player.Fire.performed += BackToPreviousPage;

        _gameInputs.Enable();
    }

    void OnDestroy()
    {
        _gameInputs.Player.Fire.performed -= BackToPreviousPage;
        _gameInputs.Disable();
        _gameInputs.Dispose();
    }

    void BackToPreviousPage(InputAction.CallbackContext context)
    {
        SceneManager.LoadScene("OptionD");
    }
}
