using DG.Tweening;
using UnityEngine;

public class ControllerUI : MonoBehaviour
{
    // References the current buttons of the Oculus Controller.
    public JoystickButton[] buttons;
    
    /// <summary>
    /// These are public so the last stick input can be seen in the Inspector. Both sticks write
    /// only lh and lv.
    /// </summary>
    [Space(10)] public float lh;
    public float lv;
    public float rh;
    public float rv;

    private Vector2 leftAnalogueStickInitPos;
    private Vector2 rightAnalogueStickInitPos;

    private float l1InitPosY;
    private float r1InitPosY;

    private void Awake()
    {
        DOTween.Init();
        // The buttons array is indexed by ButtonType value. Indices 8 and 9 are L1 and R1, and 10
        // and 11 are the sticks, so the array needs at least 14 entries.
        l1InitPosY = buttons[8].buttonSpriteRenderer.transform.localPosition.y;
        r1InitPosY = buttons[9].buttonSpriteRenderer.transform.localPosition.y;
        
        leftAnalogueStickInitPos = buttons[10].buttonSpriteRenderer.transform.localPosition;
        rightAnalogueStickInitPos = buttons[11].buttonSpriteRenderer.transform.localPosition;
    }
    
    /// <summary>
    /// Temporarily redirected the methods from State Manager(Keeping the provision to enable the same thing in future).
    /// </summary>
    /// <param name="vec"></param>
    private void AnalogueStickMove(Vector2 vec, Transform analogueStick, Vector2 initPos)
    {
        // The right stick also writes lh and lv, so these hold whichever stick moved last.
        lh = vec.x;
        lv = vec.y;

        Vector3 tempPosition = analogueStick.transform.localPosition;

        // Only the sign of the input is used. Any tilt offsets the sprite by a fixed 0.1 units,
        // and the x offset is reversed against the input direction.
        if (lh > 0)
        {
            tempPosition.x = initPos.x - 0.1f;
        }
        else if (lh < 0)
        {
            tempPosition.x = initPos.x + 0.1f;
        }
        else
        {
            tempPosition.x = initPos.x;
        }

        if (lv > 0)
        {
            tempPosition.y = initPos.y + 0.1f;
        }
        else if (lv < 0)
        {
            tempPosition.y = initPos.y - 0.1f;
        }
        else
        {
            tempPosition.y = initPos.y;
        }

        // Position is set from the initial value, not added to the current one, so repeated calls
        // never drift.
        analogueStick.transform.localPosition = tempPosition;
    }

    /// <summary>
    /// Temporarily redirected the methods from State Manager(Keeping the provision to enable the same thing in future).
    /// </summary>
    /// <param name="vec"></param>
    public void MoveLeftAnalogueStick(Vector2 vec)
    {
        AnalogueStickMove(vec, buttons[10].buttonSpriteRenderer.transform, leftAnalogueStickInitPos);
        buttons[10].buttonHighlightSpriteRenderer.enabled = true;
    }

    /// <summary>
    /// Temporarily redirected the methods from State Manager (Keeping the provision to enable the same thing in future).
    /// </summary>
    /// <param name="vec"></param>
    public void MoveRightAnalogueStick(Vector2 vec)
    {
        AnalogueStickMove(vec, buttons[11].buttonSpriteRenderer.transform, rightAnalogueStickInitPos);
        buttons[11].buttonHighlightSpriteRenderer.enabled = true;
    }

    /// <summary>
    /// Sets the Highlight back to default.
    /// </summary>
    public void OnLeftAnalogueRelease()
    {
        buttons[10].buttonHighlightSpriteRenderer.enabled = false;
    }

    /// <summary>
    /// Sets the Highlight back to default.
    /// </summary>
    public void OnRightAnalogueRelease()
    {
        buttons[11].buttonHighlightSpriteRenderer.enabled = false;
    }

    /// <summary>
    /// Triggered when Oculus Controller's button is pressed.
    /// </summary>
    /// <param name="buttonType"></param>
    internal void OnButtonPressed(ButtonType buttonType)
    {
        int index = (int) buttonType;

        if (index == 8) //L1 button
        {
            // The bumper moves 0.05 below its start position over 0.25 seconds. The target is
            // absolute, so a press during an earlier tween does not add up.
            buttons[8].buttonSpriteRenderer.transform.DOLocalMoveY(l1InitPosY - 0.05f, 0.25f);
        }
        else if (index == 9) //R1 button
        {
            buttons[9].buttonSpriteRenderer.transform.DOLocalMoveY(r1InitPosY - 0.05f, 0.25f);
        }
        else if (index == 12 || index == 13) // X or Y button
        {
            // X and Y show as a mesh tinted green instead of a sprite.
            buttons[index].meshRenderer.material.color = Color.green;
            buttons[index].meshRenderer.enabled = true;
        }
        else
        {
            // Every other button has its press sprite shown only while held.
            buttons[index].buttonSpriteRenderer.enabled = true;
        }

        // If it is triggered without calling left or right analogue stick move.
        if (buttons[index].buttonHighlightSpriteRenderer)
        {
            // A Unity null check allows buttons that have no highlight renderer.
            buttons[index].buttonHighlightSpriteRenderer.enabled = true;
        }
    }

    /// <summary>
    /// Triggered when Oculus Controller's button's is released.
    /// </summary>
    /// <param name="buttonType"></param>
    internal void OnButtonRelease(ButtonType buttonType)
    {
        int index = (int) buttonType;

        if (index == 8) //L1 button
        {
            // The bumper tweens back to the exact start height recorded in Awake.
            buttons[8].buttonSpriteRenderer.transform.DOLocalMoveY(l1InitPosY, 0.25f);
        }
        else if (index == 9) //R1 button
        {
            buttons[9].buttonSpriteRenderer.transform.DOLocalMoveY(r1InitPosY, 0.25f);
        }
        else if (index == 12 || index == 13) // X or Y button
        {
            buttons[index].meshRenderer.enabled = false;
        }
        else
        {
            buttons[index].buttonSpriteRenderer.enabled = false;
        }

        // If it is triggered without calling left or right analogue stick move.
        if (buttons[index].buttonHighlightSpriteRenderer)
        {
            buttons[index].buttonHighlightSpriteRenderer.enabled = false;
        }
    }
}
