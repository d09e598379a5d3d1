// Stands in for Unity's Input, Touch and TouchPhase: the fingers fed by PlayerLoop.SetPointer (one, or two for a pinch), the first also seen as the mouse.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static readonly Queue<KeyValuePair<Vector3[], bool>> s_queue = new Queue<KeyValuePair<Vector3[], bool>>();
        static Vector3[] s_positions = { Vector3.zero };
        static Vector3[] s_lastPositions = s_positions;
        static bool s_down;
        static bool s_lastDown;
        static Touch[] s_touches = new Touch[0];

        internal static void enqueue(Vector3[] positions, bool down)
        {
            s_queue.Enqueue(new KeyValuePair<Vector3[], bool>(positions, down));
        }

        // Takes the next queued pointer state, one a frame, so a press and its release fall in different frames.
        internal static void advance()
        {
            s_lastDown = s_down;
            s_lastPositions = s_positions;
            if (s_queue.Count > 0)
            {
                KeyValuePair<Vector3[], bool> next = s_queue.Dequeue();
                s_positions = next.Key;
                s_down = next.Value;
            }
            s_touches = new Touch[s_down || s_lastDown ? s_positions.Length : 0];
            for (int i = 0; i < s_touches.Length; i++)
            {
                Vector3 last = i < s_lastPositions.Length ? s_lastPositions[i] : s_positions[i];
                TouchPhase phase;
                if (!s_lastDown)
                    phase = TouchPhase.Began;
                else if (!s_down)
                    phase = TouchPhase.Ended;
                else
                    phase = s_positions[i] != last ? TouchPhase.Moved : TouchPhase.Stationary;
                s_touches[i] = new Touch
                {
                    fingerId = i,
                    position = s_positions[i],
                    deltaPosition = phase == TouchPhase.Began ? Vector2.zero : (Vector2)(s_positions[i] - last),
                    phase = phase
                };
            }
        }

        internal static void reset()
        {
            s_queue.Clear();
            s_positions = s_lastPositions = new[] { Vector3.zero };
            s_down = s_lastDown = false;
            s_touches = new Touch[0];
        }

        public static Vector3 mousePosition { get { return s_positions[0]; } }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && s_down;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && s_down && !s_lastDown;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && !s_down && s_lastDown;
        }

        public static bool GetKey(string name)
        {
            // Only "mouse 0" is known here and every other name gives false, while Unity reads any
            // key or button name and throws ArgumentException for an unknown one.
            return name == "mouse 0" && GetMouseButton(0);
        }

        public static bool GetKeyDown(string name)
        {
            return name == "mouse 0" && GetMouseButtonDown(0);
        }

        public static bool GetKeyUp(string name)
        {
            return name == "mouse 0" && GetMouseButtonUp(0);
        }

        public static int touchCount { get { return s_touches.Length; } }

        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= s_touches.Length)
                throw new ArgumentException("Index out of bounds.");
            return s_touches[index];
        }

        public static Touch[] touches
        {
            get { return (Touch[])s_touches.Clone(); }
        }
    }
}
