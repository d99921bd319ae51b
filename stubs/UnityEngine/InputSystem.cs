// Stand-in for Unity's Input System package: a gamepad whose triggers read what the host set.
namespace UnityEngine.InputSystem
{
    public static class InputSystem
    {
        public static InputSettings settings { get; } = new InputSettings();
        public static void Update() { }
    }

    public class InputSettings
    {
        public enum BackgroundBehavior { IgnoreFocus }
        public BackgroundBehavior backgroundBehavior { get; set; }
    }

    public class Gamepad
    {
        // Null until the host connects one.
        public static Gamepad current { get; set; }
        public ButtonControl leftTrigger { get; } = new ButtonControl();
        public ButtonControl rightTrigger { get; } = new ButtonControl();
    }

    public class ButtonControl
    {
        public float value;
        public float ReadValue() => value;
    }
}
