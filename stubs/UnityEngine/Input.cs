// Stand-in for UnityEngine.Input (the Unity engine is not rebuilt): no device. Nothing is pressed or touched
// unless the host says so (Input.Host*), as a test does in place of a player's finger: a key pressed
// (HostPress) is down in the coming frame and held until it is let go (HostRelease), then up in the frame after.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public struct Touch
    {
        public int fingerId { get; set; }

        public Vector2 position { get; set; }

        public TouchPhase phase { get; set; }

        public int tapCount { get; set; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
        A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
        N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Mouse0 = 323
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
        static int downFrame = -1, upFrame = -1;

        public static Touch[] touches { get; private set; } = new Touch[0];

        public static int touchCount { get { return touches.Length; } }

        public static Vector3 mousePosition { get; private set; }

        public static bool anyKeyDown { get { return downFrame == Time.frameCount && down.Count > 0; } }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }

        public static bool GetKeyDown(KeyCode key) { return downFrame == Time.frameCount && down.Contains(key); }

        public static bool GetKeyUp(KeyCode key) { return upFrame == Time.frameCount && up.Contains(key); }

        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }

        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }

        public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }

        /// <summary>Host only: the key goes down in the coming frame and stays held until HostRelease.</summary>
        public static void HostPress(KeyCode key)
        {
            if (downFrame != Time.frameCount + 1) down.Clear();
            held.Add(key);
            down.Add(key);
            downFrame = Time.frameCount + 1;
        }

        /// <summary>Host only: the key is let go; it comes up in the coming frame only.</summary>
        public static void HostRelease(KeyCode key)
        {
            if (upFrame != Time.frameCount + 1) up.Clear();
            held.Remove(key);
            up.Add(key);
            upFrame = Time.frameCount + 1;
        }

        /// <summary>Host only: the touches and pointer position the coming frames read.</summary>
        public static void HostSetPointer(Vector3 mouse, params Touch[] currentTouches)
        {
            mousePosition = mouse;
            touches = currentTouches;
        }

        internal static void Reset()
        {
            held.Clear();
            down.Clear();
            up.Clear();
            downFrame = upFrame = -1;
            touches = new Touch[0];
            mousePosition = Vector3.zero;
        }
    }
}
