// Stand-in for the Unity engine (not the engine itself): values, time, input, logging and the
// application, written from what the game's scripts call.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        // Equal when closer than 1e-5, as the engine compares them.
        public static bool operator ==(Vector3 a, Vector3 b)
        {
            float dx = a.x - b.x, dy = a.y - b.y, dz = a.z - b.z;
            return dx * dx + dy * dy + dz * dz < 1e-10f;
        }

        public static bool operator !=(Vector3 a, Vector3 b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Vector3 v && this == v;
        }

        public override int GetHashCode()
        {
            return (x, y, z).GetHashCode();
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    /// <summary>
    /// Holds just the Euler angles, each kept in [0, 360).
    /// </summary>
    public struct Quaternion
    {
        public static readonly Quaternion identity = new Quaternion(new Vector3(0, 0, 0));
        private readonly Vector3 angles;

        internal Quaternion(Vector3 euler)
        {
            angles = new Vector3(Wrap(euler.x), Wrap(euler.y), Wrap(euler.z));
        }

        public Vector3 eulerAngles
        {
            get { return angles; }
        }

        private static float Wrap(float angle)
        {
            angle %= 360;
            return angle < 0 ? angle + 360 : angle;
        }
    }

    public static class Mathf
    {
        public static float Max(float a, float b)
        {
            return a > b ? a : b;
        }
    }

    /// <summary>
    /// One fixed step a frame.
    /// </summary>
    public static class Time
    {
        /// <summary>
        /// Unity returns the time the last frame took, which varies from frame to frame; this stub
        /// always returns 0.02, so every speed in the game comes to a fixed step per frame.
        /// </summary>
        public static float deltaTime
        {
            get { return 0.02f; }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        /// <summary>
        /// Set by Quit, for the host to end the game.
        /// </summary>
        public static bool quitRequested { get; internal set; }

        /// <summary>
        /// In Unity this closes the player and is ignored in the editor; in this stub it only sets
        /// quitRequested, and the game keeps running.
        /// </summary>
        public static void Quit()
        {
            quitRequested = true;
        }
    }

    public enum KeyCode
    {
        LeftArrow, RightArrow, UpArrow, DownArrow, Space, KeypadEnter, Escape, A, E
    }

    /// <summary>
    /// The host sets the keys and the mouse; the down and up edges last until the end of the frame.
    /// </summary>
    public static class Input
    {
        private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
        private static readonly HashSet<int> buttonsDown = new HashSet<int>();

        public static Vector3 mousePosition;

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return up.Contains(key);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return buttonsDown.Contains(button);
        }

        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed && held.Add(key))
            {
                down.Add(key);
            }
            else if (!pressed && held.Remove(key))
            {
                up.Add(key);
            }
        }

        public static void PressMouseButton(int button)
        {
            buttonsDown.Add(button);
        }

        internal static void ClearEdges()
        {
            down.Clear();
            up.Clear();
            buttonsDown.Clear();
        }

        internal static void Clear()
        {
            held.Clear();
            ClearEdges();
            mousePosition = new Vector3(0, 0, 0);
        }
    }
}
