using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the game's event listeners and its event queue. QueueEvent never calls a listener straight
/// away: a hidden runner object, kept across scene loads, delivers the queued events on its next
/// frame update, first in first out, to every listener of the event's exact type.
/// </summary>
public static class CEventManager
{
    public delegate void EventDelegate<T>(T e) where T : CEvent;

    /// <summary>
    /// A registered listener: the delegate as given (for removal by equality) and a caller that
    /// takes the base event type.
    /// </summary>
    class CListener
    {
        public Delegate m_Delegate;
        public Action<CEvent> m_Invoke;
    }

    static Dictionary<Type, List<CListener>> m_ListenerList = new Dictionary<Type, List<CListener>>();
    static CEventManagerRunner m_Runner;

    /// <summary>
    /// Adds a listener for events of type T. The same listener may be added more than once and is
    /// then called once for each add.
    /// </summary>
    public static void AddListener<T>(EventDelegate<T> listener) where T : CEvent
    {
        List<CListener> listenerList;
        if (!m_ListenerList.TryGetValue(typeof(T), out listenerList))
        {
            listenerList = new List<CListener>();
            m_ListenerList.Add(typeof(T), listenerList);
        }
        CListener entry = new CListener();
        entry.m_Delegate = listener;
        entry.m_Invoke = delegate (CEvent evt) { listener((T)evt); };
        listenerList.Add(entry);
    }

    /// <summary>
    /// Removes one registration of the listener (same target and method); does nothing if it is not
    /// registered.
    /// </summary>
    public static void RemoveListener<T>(EventDelegate<T> listener) where T : CEvent
    {
        List<CListener> listenerList;
        if (!m_ListenerList.TryGetValue(typeof(T), out listenerList))
            return;
        for (int i = 0; i < listenerList.Count; i++)
        {
            if (listenerList[i].m_Delegate.Equals(listener))
            {
                listenerList.RemoveAt(i);
                return;
            }
        }
    }

    /// <summary>
    /// Queues the event; it is delivered on the runner's next update, after the events queued
    /// before it.
    /// </summary>
    public static void QueueEvent(CEvent evt)
    {
        if (m_Runner == null)
        {
            GameObject runnerObject = new GameObject("CEventManager");
            UnityEngine.Object.DontDestroyOnLoad(runnerObject);
            m_Runner = runnerObject.AddComponent<CEventManagerRunner>();
        }
        m_Runner.m_EventQueue.Add(evt);
    }

    /// <summary>
    /// Delivers the given events in order. A listener removed while an event is being delivered is
    /// not called after its removal, and one whose object has been destroyed is dropped.
    /// </summary>
    public static void DeliverEvents(List<CEvent> eventList)
    {
        foreach (CEvent evt in eventList)
        {
            List<CListener> listenerList;
            if (!m_ListenerList.TryGetValue(evt.GetType(), out listenerList))
                continue;
            foreach (CListener listener in listenerList.ToArray())
            {
                if (!listenerList.Contains(listener))
                    continue;
                UnityEngine.Object target = listener.m_Delegate.Target as UnityEngine.Object;
                if (listener.m_Delegate.Target is UnityEngine.Object && target == null)
                {
                    listenerList.Remove(listener);
                    continue;
                }
                try
                {
                    listener.m_Invoke(evt);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }
}
