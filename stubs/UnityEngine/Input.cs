// Stands in for the Unity engine: keyboard and mouse input, set by the host and read by the scripts each frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow
    }

    public static class Input
    {
        static readonly bool[] set = new bool[3], held = new bool[3], down = new bool[3], up = new bool[3];
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), keys = new HashSet<KeyCode>();
        static Vector3 last;
        static float axisX, axisY;

        public static Vector3 mousePosition { get; private set; }

        public static void SetMousePosition(Vector3 position) => mousePosition = position;
        public static void SetMouseButton(int button, bool held) => set[button] = held;
        public static void PressKey(KeyCode key) => pressed.Add(key);

        public static bool GetMouseButton(int button) => held[button];
        public static bool GetMouseButtonDown(int button) => down[button];
        public static bool GetMouseButtonUp(int button) => up[button];
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
        public static bool GetKey(KeyCode key) => keys.Contains(key);
        public static float GetAxis(string axisName) => axisName == "Mouse X" ? axisX : axisName == "Mouse Y" ? axisY : 0f;

        internal static void Latch()
        {
            for (int i = 0; i < set.Length; i++)
            {
                down[i] = set[i] && !held[i];
                up[i] = !set[i] && held[i];
                held[i] = set[i];
            }
            axisX = (mousePosition.x - last.x) * 0.1f;
            axisY = (mousePosition.y - last.y) * 0.1f;
            last = mousePosition;
            keys.UnionWith(pressed);
            pressed.Clear();
        }

        internal static void EndFrame()
        {
            keys.Clear();
            Array.Clear(down);
            Array.Clear(up);
        }

        internal static void Reset()
        {
            EndFrame();
            pressed.Clear();
            Array.Clear(set);
            Array.Clear(held);
            mousePosition = last = Vector3.zero;
            axisX = axisY = 0;
        }
    }
}
