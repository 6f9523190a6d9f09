// Stand-in for the Unity engine (coroutines and yield instructions): Coroutine, WaitForSeconds, WaitUntil/WaitWhile, CustomYieldInstruction, AsyncOperation.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Root;
        internal readonly string m_MethodName;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal bool m_Done;
        internal object m_Wait;
        internal int m_ReadyFrame;
        internal double m_ResumeTime;

        internal Coroutine(MonoBehaviour owner, IEnumerator root, string methodName)
        {
            m_Owner = owner;
            m_Root = root;
            m_MethodName = methodName;
            m_Stack.Push(root);
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current => null;

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public virtual void Reset()
        {
        }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        double m_WaitUntil = -1;

        public WaitForSecondsRealtime(float time)
        {
            waitTime = time;
        }

        public float waitTime { get; set; }

        public override bool keepWaiting
        {
            get
            {
                if (m_WaitUntil < 0)
                {
                    m_WaitUntil = Time.s_UnscaledTime + waitTime;
                }
                bool wait = Time.s_UnscaledTime < m_WaitUntil - 1e-6;
                if (!wait)
                {
                    m_WaitUntil = -1;
                }
                return wait;
            }
        }

        public override void Reset()
        {
            m_WaitUntil = -1;
        }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;

        public WaitUntil(Func<bool> predicate)
        {
            m_Predicate = predicate;
        }

        public override bool keepWaiting => !m_Predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;

        public WaitWhile(Func<bool> predicate)
        {
            m_Predicate = predicate;
        }

        public override bool keepWaiting => m_Predicate();
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool m_IsDone;
        internal float m_Progress;
        bool m_CompletedRaised;
        Action<AsyncOperation> m_Completed;

        public AsyncOperation()
        {
            Host.s_AsyncOps.Add(this);
        }

        public virtual bool isDone => m_IsDone;

        public virtual float progress => m_IsDone ? 1f : m_Progress;

        public bool allowSceneActivation { get; set; } = true;

        public int priority { get; set; }

        public event Action<AsyncOperation> completed
        {
            add
            {
                if (m_CompletedRaised)
                {
                    value?.Invoke(this);
                    return;
                }
                m_Completed += value;
            }
            remove => m_Completed -= value;
        }

        protected internal void SetDone()
        {
            m_IsDone = true;
            m_Progress = 1f;
        }

        internal void RaiseCompleted()
        {
            if (m_CompletedRaised)
            {
                return;
            }
            m_CompletedRaised = true;
            Action<AsyncOperation> handler = m_Completed;
            m_Completed = null;
            try
            {
                handler?.Invoke(this);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }
}
