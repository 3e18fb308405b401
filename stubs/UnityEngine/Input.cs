// Stand-in for the Unity engine's device input: touches, accelerometer, gyroscope and keys are all
// set by the host or a test; a key counts as pressed down for one frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4,
    }

    public enum KeyCode
    {
        E = 101,
        R = 114,
    }

    public struct Touch
    {
        public TouchPhase phase { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
    }

    public sealed class Gyroscope
    {
        public bool enabled { get; set; }
        public Vector3 gravity { get; set; }
        public Quaternion attitude { get; set; } = Quaternion.identity;
        public Vector3 userAcceleration { get; set; }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static Touch[] touches { get; set; } = new Touch[0];
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        public static Vector3 acceleration { get; set; }
        public static Gyroscope gyro { get; } = new Gyroscope();

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        /// <summary>Host: the key is down during the next frame.</summary>
        public static void PressKey(KeyCode key) => down.Add(key);

        internal static void EndFrame() => down.Clear();
    }
}
