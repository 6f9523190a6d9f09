/*
 * Moves this focus marker across a five-by-three grid from Move input, easing it into each cell
 * with DOTween and starting the spotlight pulse on every step. The Fire action toggles the scene:
 * the first press dims the light, fades the text and loads the ModelViewer scene a second later,
 * and a further press restores light and text. Input callbacks are hooked up in Awake and released
 * in OnDestroy.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.InputSystem;
using Image = UnityEngine.UI.Image;

public class FocusMover : MonoBehaviour
{
    public SpotLightShaderControl _slsControl;
    public LightControl _lightControl;
    public TextControl _textControl;

    private SRDInputActions _gameInputs;
    private Vector2 _moveInputValue;
    private int _moveHorizontal;
    private int _moveVertical;

    private float time = 0;
    private float start = 0;
    private float elapsedTime = 0;
    private float position = 0;
    private float current_x;
    private float current_z;


    void Awake()
    {
        _gameInputs = new SRDInputActions();

        _gameInputs.Player.Move.performed += OnMove;
        _gameInputs.Player.Move.canceled += OnMove;
        _gameInputs.Player.Fire.performed += ActionTrigger;

        _gameInputs.Enable();
    }

    void OnDestroy()
    {
        _gameInputs.Disable();
        _gameInputs.Dispose();
    }

    void OnMove(InputAction.CallbackContext context)
    {
        if (context.performed)
        {
            var _moveInputValue = context.ReadValue<Vector2>();

            // An axis must reach 0.5 to count, and each performed event moves at most one cell per
            // axis, so px stays within -2 to 2.
            if (_moveInputValue.x >= 0.5f && px < 2)
            {
                _moveHorizontal = 1;
                px++;
            }
            else if (_moveInputValue.x <= -0.5f && px > -2)
            {
                _moveHorizontal = -1;
                px--;
            }
            else
            {
                _moveHorizontal = 0;
            }

            // pz only ranges from 0 to 2, so the marker never moves below the first row.
            if (_moveInputValue.y >= 0.5f && pz < 2)
            {
                _moveVertical = 1;
                pz++;
            }
            else if (_moveInputValue.y <= -0.5f && pz > 0)
            {
                _moveVertical = -1;
                pz--;
            }
            else
            {
                _moveVertical = 0;
            }

            if (_moveHorizontal != 0 || _moveVertical != 0)
            {
                _slsControl.StartAnimation();
                // With px = 2 and pz = 1, x = 0.102 and z = 0.025 + 0.051 = 0.076; y stays at
                // 0.001, just above the surface.
                var current_x = distance * px;
                var current_z = 0.025f + distance * pz;

                transform.DOMove(new Vector3(current_x, 0.001f, current_z), 0.3f).SetEase(Ease.OutBack);
            }
        }
    }


    private bool SceneOn = true;
    void ActionTrigger(InputAction.CallbackContext context)
    {
        if(SceneOn)
        {
            _lightControl.TurnOffLight();
            _textControl.HideText();
            SceneOn = false;
            // The scene loads one second later, after the 0.3-second text fade has finished.
            Invoke("SceneTransition", 1f);
        }
        else
        {
            _lightControl.TurnOnLight();
            _textControl.DisplayText();
            SceneOn = true;
        }
        
    }
    void SceneTransition()
    {
        SceneManager.LoadScene("ModelViewer");
    }


    private float distance = 0.051f;
    private float px = 0;
    private float pz = 0;
}
