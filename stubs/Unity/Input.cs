// Stand-in for the host engine's input (not the engine): the old Input class and the Input
// System's mouse, keyboard and action callback, all reading the host's input of the frame.
using System;

namespace UnityEngine
{
    public static class Input
    {
        public static bool anyKeyDown => Host.keyDown || Host.buttonDown[0] || Host.buttonDown[1];
        public static Vector3 mousePosition => Host.pointer;
        public static bool GetMouseButtonDown(int button) => Host.buttonDown[button];
        public static bool GetMouseButtonUp(int button) => Host.buttonUp[button];
        public static bool GetMouseButton(int button) => Host.Held(button);
        /// <summary>
        /// Every axis but the scroll wheel reads 0 here; Unity reads the axes set up in its input
        /// manager.
        /// </summary>
        public static float GetAxis(string axisName) => axisName == "Mouse ScrollWheel" ? Host.scroll : 0;
    }
}

namespace UnityEngine.InputSystem
{
    public class ButtonControl
    {
        readonly Func<bool> pressed;
        internal ButtonControl(Func<bool> pressed) { this.pressed = pressed; }
        public bool wasPressedThisFrame => pressed();
    }

    public class Vector2Control
    {
        public Vector2 ReadValue() => Host.pointer;
    }

    public class Mouse
    {
        public static Mouse current { get; } = new Mouse();
        public Vector2Control position { get; } = new Vector2Control();
        public ButtonControl rightButton { get; } = new ButtonControl(() => Host.buttonDown[1]);
    }

    public class Keyboard
    {
        public static Keyboard current { get; } = new Keyboard();
        public ButtonControl escapeKey { get; } = new ButtonControl(() => Host.escapeDown);
    }

    public class InputAction
    {
        public struct CallbackContext
        {
            public bool started { get; init; }
            public bool performed { get; init; }
        }
    }
}
