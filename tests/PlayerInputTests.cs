/*
 * With only Keyboard_Preset2 enabled, a queued enter fires only its Select and the i key moves
 * only its MoveModel up.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

[Collection("Host")]
public class PlayerInputTests
{
    [Fact]
    public void KeysReachOnlyTheEnabledPresetsActions()
    {
        Host.Reset();
        InputSystem.ResetState();
        PlayerInput input = new PlayerInput();
        input.Keyboard_Preset2.Enable();
        int selects = 0;
        // The different increments show which map fired: 1 means Preset2 alone, and any result of
        // 100 or more means Preset1 fired as well.
        input.Keyboard_Preset2.Select.performed += _ => selects++;
        input.Keyboard_Preset1.Select.performed += _ => selects += 100;

        InputSystem.QueuePress("<Keyboard>/enter");
        InputSystem.QueuePress("<Keyboard>/i");
        InputSystem.Update();

        Assert.Equal(1, selects);
        Assert.Equal(Vector3.up, input.Keyboard_Preset2.MoveModel.ReadValue<Vector3>());
        Assert.Equal(Vector3.zero, input.Keyboard_Preset1.MoveModel.ReadValue<Vector3>());
        InputSystem.ResetState();
    }
}
