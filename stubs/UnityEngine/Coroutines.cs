// Plain stand-in for the Unity engine (which can't run here): coroutines and the yield instructions
// (null, WaitForSeconds, WaitForEndOfFrame, AsyncOperation, Coroutine, nested IEnumerator), resumed by Engine.Step.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public class AsyncOperation : YieldInstruction
    {
        bool m_Done;

        /// <summary>
        /// isDone is the only state here: there is no progress, priority, allowSceneActivation or
        /// completed event, all of which Unity's AsyncOperation has.
        /// </summary>
        public bool isDone { get { return m_Done; } }

        internal void Complete() { m_Done = true; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum WaitKind { NextFrame, Seconds, EndOfFrame, Coroutine, Async }

        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal bool m_Done;
        internal WaitKind m_Wait;
        internal int m_WaitFrame;
        internal double m_WaitUntil;
        internal int m_WaitSerial;
        internal Coroutine m_WaitOn;
        internal AsyncOperation m_WaitOp;
        internal Coroutine m_Nested;
        internal Coroutine m_Waiter;

        internal Coroutine() { }
    }

    public static partial class Engine
    {
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static int s_EndOfFrameSerial;

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
                throw new ArgumentNullException("routine");
            if (owner.m_Destroyed || ReferenceEquals(owner.m_GameObject, null))
                return null;
            if (owner.m_GameObject.m_IsAsset || !owner.m_GameObject.activeInHierarchy)
            {
                Debug.LogWarning("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            return Begin(owner, routine);
        }

        static Coroutine Begin(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { m_Owner = owner, m_Routine = routine };
            s_Coroutines.Add(c);
            Advance(c);
            return c;
        }

        // Runs the coroutine up to its next yield.
        static void Advance(Coroutine c)
        {
            if (c.m_Done)
                return;
            bool more;
            try
            {
                more = c.m_Routine.MoveNext();
            }
            catch (Exception e)
            {
                ReportException(e);
                Finish(c);
                return;
            }
            if (c.m_Done)
                return;
            if (!more)
            {
                Finish(c);
                return;
            }
            SetWait(c, c.m_Routine.Current);
        }

        static void SetWait(Coroutine c, object yielded)
        {
            c.m_WaitFrame = Time.frameCount;
            c.m_WaitOn = null;
            c.m_WaitOp = null;
            c.m_Wait = Coroutine.WaitKind.NextFrame;
            if (yielded is WaitForSeconds)
            {
                c.m_Wait = Coroutine.WaitKind.Seconds;
                c.m_WaitUntil = Time.s_Time + ((WaitForSeconds)yielded).m_Seconds;
            }
            else if (yielded is WaitForEndOfFrame)
            {
                c.m_Wait = Coroutine.WaitKind.EndOfFrame;
                c.m_WaitSerial = s_EndOfFrameSerial;
            }
            else if (yielded is AsyncOperation)
            {
                c.m_Wait = Coroutine.WaitKind.Async;
                c.m_WaitOp = (AsyncOperation)yielded;
            }
            else if (yielded is Coroutine)
            {
                Coroutine other = (Coroutine)yielded;
                if (!other.m_Done)
                {
                    c.m_Wait = Coroutine.WaitKind.Coroutine;
                    c.m_WaitOn = other;
                    if (other.m_Waiter == null)
                        other.m_Waiter = c;
                }
            }
            else if (yielded is IEnumerator)
            {
                Coroutine child = Begin(c.m_Owner, (IEnumerator)yielded);
                c.m_Nested = child;
                if (!child.m_Done)
                {
                    c.m_Wait = Coroutine.WaitKind.Coroutine;
                    c.m_WaitOn = child;
                    child.m_Waiter = c;
                }
            }
        }

        // A coroutine that ran to its end: whoever waits on it goes on at once.
        static void Finish(Coroutine c)
        {
            c.m_Done = true;
            Coroutine waiter = c.m_Waiter;
            c.m_Waiter = null;
            if (waiter != null && !waiter.m_Done && waiter.m_Wait == Coroutine.WaitKind.Coroutine && waiter.m_WaitOn == c)
                Advance(waiter);
        }

        static void Stop(Coroutine c)
        {
            c.m_Done = true;
            if (c.m_Nested != null && !c.m_Nested.m_Done)
                Stop(c.m_Nested);
        }

        internal static void StopAllCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in s_Coroutines.ToArray())
            {
                if (!c.m_Done && ReferenceEquals(c.m_Owner, owner))
                    Stop(c);
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            if (endOfFrame)
                s_EndOfFrameSerial++;
            foreach (Coroutine c in s_Coroutines.ToArray())
            {
                if (c.m_Done)
                    continue;
                if (c.m_Owner.m_Destroyed)
                {
                    Stop(c);
                    continue;
                }
                bool ready;
                bool later = Time.frameCount > c.m_WaitFrame;
                switch (c.m_Wait)
                {
                    case Coroutine.WaitKind.Seconds:
                        ready = !endOfFrame && later && Time.s_Time >= c.m_WaitUntil - 1e-6;
                        break;
                    case Coroutine.WaitKind.EndOfFrame:
                        // The end-of-frame pass runs right after LateUpdate, since nothing is
                        // rendered here. In Unity these coroutines resume after the frame has been
                        // rendered.
                        ready = endOfFrame && c.m_WaitSerial < s_EndOfFrameSerial;
                        break;
                    case Coroutine.WaitKind.Async:
                        ready = !endOfFrame && later && c.m_WaitOp.isDone;
                        break;
                    case Coroutine.WaitKind.Coroutine:
                        ready = !endOfFrame && c.m_WaitOn.m_Done;
                        break;
                    default:
                        ready = !endOfFrame && later;
                        break;
                }
                if (ready)
                    Advance(c);
            }
            s_Coroutines.RemoveAll(c => c.m_Done);
        }
    }
}
