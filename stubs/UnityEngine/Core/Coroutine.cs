// Stand-in for the Unity engine's Coroutine. A yielded YieldInstruction subclass holds its coroutine while its public virtual bool KeepWaiting is true (polled once a frame).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait
        {
            NextFrame,
            Seconds,
            EndOfFrame,
            FixedUpdate,
            Routine,
            Instruction
        }

        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Routine;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal bool m_Finished;
        internal Wait m_Wait;
        internal int m_ResumeFrame;
        internal float m_ResumeTime;
        internal int m_FixedStep;
        internal Coroutine m_WaitRoutine;
        internal YieldInstruction m_WaitInstruction;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Routine = routine;
            m_Stack.Push(routine);
        }

        internal void Stop()
        {
            m_Finished = true;
            m_Stack.Clear();
        }

        internal void Step()
        {
            while (!m_Finished)
            {
                if (m_Stack.Count == 0)
                {
                    m_Finished = true;
                    return;
                }
                IEnumerator top = m_Stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    m_Finished = true;
                    m_Stack.Clear();
                    Debug.LogException(e, m_Owner);
                    return;
                }
                if (m_Finished)
                {
                    return;
                }
                if (!moved)
                {
                    m_Stack.Pop();
                    continue;
                }
                object current = top.Current;
                if (Await(current))
                {
                    return;
                }
            }
        }

        private bool Await(object current)
        {
            m_WaitRoutine = null;
            m_WaitInstruction = null;
            m_ResumeFrame = Time.frameCount + 1;
            if (current is WaitForSeconds)
            {
                m_Wait = Wait.Seconds;
                m_ResumeTime = Time.time + ((WaitForSeconds)current).m_Seconds;
                return true;
            }
            if (current is WaitForEndOfFrame)
            {
                m_Wait = Wait.EndOfFrame;
                m_ResumeFrame = EngineLoop.EndOfFrameTarget();
                return true;
            }
            if (current is WaitForFixedUpdate)
            {
                m_Wait = Wait.FixedUpdate;
                m_FixedStep = EngineLoop.FixedStepCount;
                return true;
            }
            if (current is Coroutine)
            {
                Coroutine other = (Coroutine)current;
                if (other.m_Finished)
                {
                    return false;
                }
                m_Wait = Wait.Routine;
                m_WaitRoutine = other;
                return true;
            }
            if (current is YieldInstruction)
            {
                m_Wait = Wait.Instruction;
                m_WaitInstruction = (YieldInstruction)current;
                return true;
            }
            if (current is IEnumerator)
            {
                m_Stack.Push((IEnumerator)current);
                return false;
            }
            m_Wait = Wait.NextFrame;
            return true;
        }

        internal bool ReadyInUpdate()
        {
            if (m_Finished)
            {
                return false;
            }
            switch (m_Wait)
            {
                case Wait.NextFrame:
                    return Time.frameCount >= m_ResumeFrame;
                case Wait.Seconds:
                    return Time.frameCount >= m_ResumeFrame && Time.time >= m_ResumeTime;
                case Wait.Routine:
                    return m_WaitRoutine.m_Finished;
                case Wait.Instruction:
                    return Time.frameCount >= m_ResumeFrame && !m_WaitInstruction.KeepWaiting;
                default:
                    return false;
            }
        }

        internal bool ReadyAtEndOfFrame()
        {
            return !m_Finished && m_Wait == Wait.EndOfFrame && Time.frameCount >= m_ResumeFrame;
        }

        internal bool ReadyAfterFixedStep()
        {
            return !m_Finished && m_Wait == Wait.FixedUpdate && EngineLoop.FixedStepCount > m_FixedStep;
        }
    }
}
