using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The hidden object that pumps CEventManager's queue once a frame. Events queued while it
/// delivers wait for its next update.
/// </summary>
public class CEventManagerRunner : MonoBehaviour
{
    public List<CEvent> m_EventQueue = new List<CEvent>();

    void Update()
    {
        List<CEvent> eventList = m_EventQueue;
        m_EventQueue = new List<CEvent>();
        CEventManager.DeliverEvents(eventList);
    }
}
