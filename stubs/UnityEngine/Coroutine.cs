// Stand-in for the Unity engine (not the engine): coroutines and what they can yield
// (null, WaitForSeconds, WaitForEndOfFrame, another coroutine, a nested IEnumerator, WWW, AsyncOperation).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    // Something a coroutine can wait on until it is done (WWW, AsyncOperation).
    internal interface IYieldUntilDone
    {
        bool IsDoneForYield { get; }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_fSeconds;
        public WaitForSeconds(float seconds) { m_fSeconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// <summary>
    /// Step has no case for this, so in this stub a coroutine yielding it resumes as if it had
    /// yielded null, while Unity resumes it after the next FixedUpdate.
    /// </summary>
    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public class AsyncOperation : YieldInstruction, IYieldUntilDone
    {
        /// <summary>
        /// This starts done, so a yielded operation holds no coroutine unless it is cleared.
        /// Progress is only 0 or 1, while Unity reports values in between during a load.
        /// </summary>
        internal bool m_bDone = true;
        public bool allowSceneActivation = true;
        public int priority;
        public bool isDone { get { return m_bDone; } }
        public float progress { get { return m_bDone ? 1f : 0f; } }
        bool IYieldUntilDone.IsDoneForYield { get { return m_bDone; } }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_kOwner;
        internal readonly IEnumerator m_kRoutine;
        internal readonly string m_strName;
        internal bool m_bDone;
        internal int m_nLastStepFrame;
        readonly Stack<IEnumerator> m_kStack = new Stack<IEnumerator>();

        float m_fWaitUntil;
        bool m_bWaitEndOfFrame;
        object m_kWaitFor;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            m_kOwner = owner;
            m_kRoutine = routine;
            m_strName = name;
            m_kStack.Push(routine);
        }

        internal bool IsReady(bool endOfFrame)
        {
            if (m_bWaitEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (Time.time < m_fWaitUntil) return false;
            if (m_kWaitFor != null)
            {
                Coroutine other = m_kWaitFor as Coroutine;
                if (other != null) return other.m_bDone;
                IYieldUntilDone op = m_kWaitFor as IYieldUntilDone;
                if (op != null) return op.IsDoneForYield;
            }
            return true;
        }

        // Runs the routine to its next yield; a nested IEnumerator runs in place until it ends.
        internal void Step()
        {
            m_fWaitUntil = 0f;
            m_bWaitEndOfFrame = false;
            m_kWaitFor = null;
            while (m_kStack.Count > 0 && !m_bDone)
            {
                IEnumerator top = m_kStack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (System.Exception e)
                {
                    Debug.LogException(e);
                    m_bDone = true;
                    return;
                }
                if (!more)
                {
                    m_kStack.Pop();
                    continue;
                }
                object y = top.Current;
                IEnumerator nested = y as IEnumerator;
                if (nested != null)
                {
                    m_kStack.Push(nested);
                    continue;
                }
                WaitForSeconds seconds = y as WaitForSeconds;
                if (seconds != null) m_fWaitUntil = Time.time + seconds.m_fSeconds;
                else if (y is WaitForEndOfFrame) m_bWaitEndOfFrame = true;
                else if (y is Coroutine || y is IYieldUntilDone) m_kWaitFor = y;
                return;
            }
            m_bDone = true;
        }
    }
}
