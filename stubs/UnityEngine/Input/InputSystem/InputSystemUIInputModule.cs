// Stand-in for the Unity Input System (UnityEngine.InputSystem.UI): the UI input module, sending move, submit and cancel to the selected object from the stand-in devices.
using UnityEngine.EventSystems;
using UnityEngine.InputSystem.Controls;

namespace UnityEngine.InputSystem.UI
{
    public class InputSystemUIInputModule : BaseInputModule
    {
        public InputActionAsset actionsAsset { get; set; }

        /// <summary>
        /// Events here go only to the selected object, read straight from the current keyboard and
        /// gamepad, once per press without repeat and with no pointers; the Unity module reads its
        /// actions, ignored here, and drives pointers too.
        /// </summary>
        public override void Process()
        {
            EventSystem es = eventSystem;
            GameObject selected = es != null ? es.currentSelectedGameObject : null;
            if (selected == null)
                return;
            ExecuteEvents.Execute(selected, new BaseEventData(es), ExecuteEvents.updateSelectedHandler);
            Keyboard keyboard = Keyboard.current;
            Gamepad pad = Gamepad.current;
            MoveDirection direction = MoveDirection.None;
            if (Pressed(keyboard?[Key.LeftArrow], pad?.dpad.left, pad?.leftStick.left)) direction = MoveDirection.Left;
            else if (Pressed(keyboard?[Key.RightArrow], pad?.dpad.right, pad?.leftStick.right)) direction = MoveDirection.Right;
            else if (Pressed(keyboard?[Key.UpArrow], pad?.dpad.up, pad?.leftStick.up)) direction = MoveDirection.Up;
            else if (Pressed(keyboard?[Key.DownArrow], pad?.dpad.down, pad?.leftStick.down)) direction = MoveDirection.Down;
            if (direction != MoveDirection.None)
            {
                AxisEventData axis = new AxisEventData(es) { moveDir = direction };
                axis.moveVector = direction == MoveDirection.Left ? Vector2.left : direction == MoveDirection.Right ? Vector2.right
                    : direction == MoveDirection.Up ? Vector2.up : Vector2.down;
                ExecuteEvents.Execute(selected, axis, ExecuteEvents.moveHandler);
            }
            if (Pressed(keyboard?[Key.Enter], keyboard?[Key.NumpadEnter], pad?.buttonSouth))
                ExecuteEvents.Execute(selected, new BaseEventData(es), ExecuteEvents.submitHandler);
            if (Pressed(keyboard?[Key.Escape], pad?.buttonEast, null))
                ExecuteEvents.Execute(selected, new BaseEventData(es), ExecuteEvents.cancelHandler);
        }

        private static bool Pressed(ButtonControl a, ButtonControl b, ButtonControl c)
        {
            return (a != null && a.wasPressedThisFrame) || (b != null && b.wasPressedThisFrame) || (c != null && c.wasPressedThisFrame);
        }
    }
}
