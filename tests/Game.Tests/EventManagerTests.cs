/*
 * Checks CEventManager's queue: queued events wait until Engine.Step runs a frame and then reach
 * listeners in queue order. A listener may remove itself or queue further events while it is being
 * delivered to. Each test removes its listeners in a finally block, so they go even when an
 * assertion fails.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EventManagerTests : GameTest
{
    [Fact]
    public void QueuedEventsArriveOnTheNextFrameInOrder()
    {
        List<int> received = new List<int>();
        CEventManager.EventDelegate<CEventPlayer_AddCoin> onAddCoin = evt => received.Add(evt.m_CoinValue);
        CEventManager.AddListener(onAddCoin);
        try
        {
            CEventManager.QueueEvent(new CEventPlayer_AddCoin(1));
            CEventManager.QueueEvent(new CEventPlayer_AddCoin(2));
            // Queueing alone calls no listener.
            Assert.Empty(received);

            Engine.Step();
            Assert.Equal(new[] { 1, 2 }, received);
        }
        finally
        {
            CEventManager.RemoveListener(onAddCoin);
        }
    }

    [Fact]
    public void ListenerRemovingItselfWhileDeliveredHearsNoMore()
    {
        List<string> received = new List<string>();
        CEventManager.EventDelegate<CEventPlayer_AddGem> once = null;
        once = evt =>
        {
            received.Add("once" + evt.m_GemAdd);
            CEventManager.RemoveListener(once);
            // Queued while delivering: waits for the next frame.
            CEventManager.QueueEvent(new CEventPlayer_AddGem(3));
        };
        CEventManager.EventDelegate<CEventPlayer_AddGem> always = evt => received.Add("always" + evt.m_GemAdd);
        CEventManager.AddListener(once);
        CEventManager.AddListener(always);
        try
        {
            CEventManager.QueueEvent(new CEventPlayer_AddGem(1));
            CEventManager.QueueEvent(new CEventPlayer_AddGem(2));
            Engine.Step();
            // Event 1 reaches once and then always. Once has removed itself, so event 2 reaches
            // only always. Event 3 was queued during delivery, so it waits for the next Step.
            Assert.Equal(new[] { "once1", "always1", "always2" }, received);

            Engine.Step();
            Assert.Equal(new[] { "once1", "always1", "always2", "always3" }, received);
        }
        finally
        {
            CEventManager.RemoveListener(once);
            CEventManager.RemoveListener(always);
        }
    }
}
