// Stands in for Unity's Input, Touch and TouchPhase: one pointer fed by PlayerLoop.SetPointer, seen as the mouse and as a single touch.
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
        static readonly Queue<KeyValuePair<Vector3, bool>> s_queue = new Queue<KeyValuePair<Vector3, bool>>();
        static Vector3 s_position;
        static Vector3 s_lastPosition;
        static bool s_down;
        static bool s_lastDown;
        static Touch s_touch;
        static int s_touchCount;

        internal static void enqueue(Vector3 position, bool down)
        {
            s_queue.Enqueue(new KeyValuePair<Vector3, bool>(position, down));
        }

        // Takes the next queued pointer state, one a frame, so a press and its release fall in different frames.
        internal static void advance()
        {
            s_lastDown = s_down;
            s_lastPosition = s_position;
            if (s_queue.Count > 0)
            {
                KeyValuePair<Vector3, bool> next = s_queue.Dequeue();
                s_position = next.Key;
                s_down = next.Value;
            }
            s_touchCount = s_down || s_lastDown ? 1 : 0;
            if (s_touchCount == 0)
                return;
            TouchPhase phase;
            if (!s_lastDown)
                phase = TouchPhase.Began;
            else if (!s_down)
                phase = TouchPhase.Ended;
            else
                phase = s_position != s_lastPosition ? TouchPhase.Moved : TouchPhase.Stationary;
            s_touch = new Touch
            {
                fingerId = 0,
                position = s_position,
                deltaPosition = phase == TouchPhase.Began ? Vector2.zero : (Vector2)(s_position - s_lastPosition),
                phase = phase
            };
        }

        internal static void reset()
        {
            s_queue.Clear();
            s_position = s_lastPosition = Vector3.zero;
            s_down = s_lastDown = false;
            s_touchCount = 0;
        }

        public static Vector3 mousePosition { get { return s_position; } }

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

        public static int touchCount { get { return s_touchCount; } }

        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= s_touchCount)
                throw new ArgumentException("Index out of bounds.");
            return s_touch;
        }

        public static Touch[] touches
        {
            get { return s_touchCount == 0 ? new Touch[0] : new Touch[] { s_touch }; }
        }
    }
}
