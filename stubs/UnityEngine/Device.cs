// Stand-in for UnityEngine's Screen, Resolution, Input, KeyCode and Handheld: a phone screen the host can set, no pads, no vibration motor.
namespace UnityEngine
{
    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public static class Screen
    {
        // Settable by the host or a test; a portrait phone by default.
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
        public static float dpi { get; set; } = 400f;

        public static Resolution[] resolutions => new[] { new Resolution { width = width, height = height } };
    }

    public static class Input
    {
        // No game pad is connected.
        public static string[] GetJoystickNames() => new string[0];
    }

    public enum KeyCode
    {
        D = 100,
        F = 102
    }

    public static class Handheld
    {
        // The stand-in device has no vibration motor.
        public static void Vibrate() { }
    }
}
