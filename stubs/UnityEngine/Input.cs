// Plain stand-in for the Unity engine (which can't run here): Input (mouse, one touch, accelerometer, keys)
// holding what the host sets, and the on-screen keyboard (TouchScreenKeyboard) that the host finishes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Canceled (4) is not defined in this stub, so a touch never reports it, unlike Unity, where
    /// the system can cancel a touch.
    /// </summary>
    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3
    }

    public struct Touch
    {
        internal int m_FingerId;
        internal Vector2 m_Position;
        internal TouchPhase m_Phase;
        internal float m_Pressure;

        public int fingerId { get { return m_FingerId; } }
        public Vector2 position { get { return m_Position; } }
        public TouchPhase phase { get { return m_Phase; } }
        public float pressure { get { return m_Pressure; } }
    }

    public enum KeyCode
    {
        G = 103
    }

    public static class Input
    {
        static readonly Queue<bool> s_ButtonEvents = new Queue<bool>();
        static bool s_HostButton;
        static bool s_Held;
        static bool s_Down;
        static bool s_Up;
        static Vector3 s_LastFramePosition;
        static Touch[] s_Touches = new Touch[0];
        static HashSet<KeyCode> s_PendingKeys = new HashSet<KeyCode>();
        static HashSet<KeyCode> s_FrameKeys = new HashSet<KeyCode>();

        /// <summary>The pointer in screen pixels; the host sets it.</summary>
        public static Vector3 mousePosition { get; set; }

        /// <summary>The accelerometer; the host sets it (default (0, 0, -1): lying flat).</summary>
        public static Vector3 acceleration { get; set; } = new Vector3(0f, 0f, -1f);

        /// <summary>Host: press (true) or release (false) the mouse button / finger. Each change shows as
        /// one Down or Up edge in the next frame (one change per frame, in order).</summary>
        public static void SetMouseButton(bool down)
        {
            if (down == s_HostButton)
                return;
            s_HostButton = down;
            s_ButtonEvents.Enqueue(down);
        }

        /// <summary>
        /// Only button 0 is modelled here: buttons 1 and 2 always read false in this stub, while
        /// Unity reports the right and middle buttons.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && s_Held; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && s_Down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && s_Up; }

        public static int touchCount { get { return s_Touches.Length; } }
        public static Touch[] touches { get { return (Touch[])s_Touches.Clone(); } }
        /// <summary>
        /// Always false in this stub, whereas Unity reports whether the device actually measures
        /// touch pressure.
        /// </summary>
        public static bool touchPressureSupported { get { return false; } }

        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= s_Touches.Length)
                throw new ArgumentException("Index out of bounds.");
            return s_Touches[index];
        }

        public static bool GetKeyDown(KeyCode key) { return s_FrameKeys.Contains(key); }

        internal static void BeginFrame()
        {
            s_Down = false;
            s_Up = false;
            if (s_ButtonEvents.Count > 0)
            {
                bool down = s_ButtonEvents.Dequeue();
                s_Down = down;
                s_Up = !down;
                s_Held = down;
            }
            Vector3 pos = mousePosition;
            if (s_Down || s_Up || s_Held)
            {
                TouchPhase phase = s_Down ? TouchPhase.Began : s_Up ? TouchPhase.Ended
                    : (pos != s_LastFramePosition ? TouchPhase.Moved : TouchPhase.Stationary);
                s_Touches = new[] { new Touch { m_FingerId = 0, m_Position = pos, m_Phase = phase, m_Pressure = 1f } };
            }
            else
            {
                s_Touches = new Touch[0];
            }
            s_LastFramePosition = pos;
            s_FrameKeys = s_PendingKeys;
            s_PendingKeys = new HashSet<KeyCode>();
        }

        internal static void Reset()
        {
            s_ButtonEvents.Clear();
            s_HostButton = false;
            s_Held = false;
            s_Down = false;
            s_Up = false;
            s_LastFramePosition = Vector3.zero;
            s_Touches = new Touch[0];
            s_PendingKeys = new HashSet<KeyCode>();
            s_FrameKeys = new HashSet<KeyCode>();
            mousePosition = Vector3.zero;
            acceleration = new Vector3(0f, 0f, -1f);
        }
    }

    public enum TouchScreenKeyboardType
    {
        Social = 9
    }

    public class TouchScreenKeyboard
    {
        public enum Status
        {
            Visible = 0,
            Done = 1,
            LostFocus = 3
        }

        static TouchScreenKeyboard s_Open;

        string m_Text;
        Status m_Status = Status.Visible;

        TouchScreenKeyboard(string text)
        {
            m_Text = text ?? "";
        }

        /// <summary>
        /// keyboardType is ignored in this stub, whereas Unity uses it to choose the keyboard
        /// layout; the status also never becomes Canceled, a value this stub's Status leaves out.
        /// </summary>
        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType)
        {
            if (s_Open != null && s_Open.m_Status == Status.Visible)
                s_Open.m_Status = Status.LostFocus;
            s_Open = new TouchScreenKeyboard(text);
            return s_Open;
        }

        /// <summary>Host: the player finishes the open keyboard with this text (Done).</summary>
        public static void Finish(string text)
        {
            if (s_Open == null || s_Open.m_Status != Status.Visible)
            {
                Debug.LogWarning("No on-screen keyboard is open.");
                return;
            }
            s_Open.m_Text = text ?? "";
            s_Open.m_Status = Status.Done;
            s_Open = null;
        }

        public string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }

        public Status status { get { return m_Status; } }

        internal static void Reset() { s_Open = null; }
    }
}
