// Plain stand-in for the Unity engine (which can't run here): Component, Behaviour and MonoBehaviour
// (enabled state, coroutines, print). The messages themselves are called by Engine.
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return ReferenceEquals(m_GameObject, null) ? null : m_GameObject.m_Transform; } }

        internal override string GetName() { return ReferenceEquals(m_GameObject, null) ? base.GetName() : m_GameObject.name; }

        internal override void SetName(string value)
        {
            if (ReferenceEquals(m_GameObject, null))
                base.SetName(value);
            else
                m_GameObject.name = value;
        }

        public string tag
        {
            get { return m_GameObject.tag; }
            set { m_GameObject.tag = value; }
        }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }

        // Graphics need a RectTransform (adding one turns the plain Transform into one).
        internal virtual bool NeedsRectTransform { get { return false; } }

        // Called on the copy after Instantiate copied the fields, to rebuild per-instance state.
        internal virtual void OnCloned(Component original) { }

        // Advanced once a frame by the engine while live (animation and audio clocks).
        internal virtual void EngineTick(float deltaTime) { }
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                    return;
                m_Enabled = value;
                MonoBehaviour mb = this as MonoBehaviour;
                if (!ReferenceEquals(mb, null))
                    Engine.UpdateLive(mb);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;
        internal bool m_Started;
        internal bool m_Live;

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

        public void StopAllCoroutines() { Engine.StopAllCoroutines(this); }

        public static void print(object message) { Console.WriteLine(Debug.Format(message)); }
    }
}
