/*
 * Runs work as tasks with a start, step and finish lifecycle, and chains tasks into jobs. A caller
 * calls Init once, then calls Process repeatedly until IsFinished is true. A plain task's default
 * step finishes it at once. A job steps its current child on each Process and inits the next child
 * when that one finishes. Begin, process and finish events are raised through TnTaskNotifier.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Ixverix.Engine
{
    public abstract class TnAbstractTask
    {
        private bool m_isStarted;
        private bool m_isFinished;

        protected abstract void DoInit();

        public virtual void Init()
        {
            DoInit();

            // This check runs after DoInit, so a task that is already finished is not marked
            // started and raises no begin event. That covers an earlier run, a Cancel, or a
            // SetFinished inside DoInit.
            if(m_isFinished)
            {
                return;
            }

            m_isStarted = true;
            m_isFinished = false;

            TnTaskNotifier.NotifyTaskBegin(this);
        }

        public void Process()
        {
            // Before Init, and after finishing or Cancel, Process does nothing.
            if(!IsStarted())
            {
                return;
            }

            if(IsFinished())
            {
                return;
            }

            DoProcess();
        }

        /// <summary>
        /// 任务步骤(内部接口)
        /// 
        /// 在此可以加入从IMGUI的Update中执行代码的逻辑。
        /// </summary>
        protected virtual void DoProcess()
        {
            TnTaskNotifier.NotifyTaskProcess(this);

            SetFinished();
        }

        /// <summary>
        /// 任务是否已完成
        /// </summary>
        /// <returns></returns>
        public bool IsFinished()
        {
            return m_isFinished;
        }

        public bool IsStarted()
        {
            return m_isStarted;
        }

        public void SetFinished()
        {
            m_isFinished = true;
            TnTaskNotifier.NotifyTaskFinish(this);
        }

        /// <summary>
        /// Unlike SetFinished, this raises no finish event.
        /// </summary>
        public void Cancel()
        {
            m_isFinished = true;
        }
    }

    public abstract class TnAbstractJob : TnAbstractTask
    {
        private List<TnAbstractTask> m_tasks =new List<TnAbstractTask>();
        private int m_index = 0;

        /// <summary>
        /// Clear runs before base.Init, so the tasks added by the subclass's DoInit go into an
        /// empty list at index -1. MoveNext then moves to index 0 and inits the first task, or
        /// leaves the index invalid when no tasks were added.
        /// </summary>
        public override void Init()
        {
            Clear();

            base.Init();
            MoveNext();
        }

        protected void Add(TnAbstractTask task)
        {
            m_tasks.Add(task);
        }

        protected void Remove(TnAbstractTask task)
        {
            m_tasks.Remove(task);
        }

        protected void Clear()
        {
            m_tasks.Clear();
            m_index = -1;
        }

        public int TaskCount()
        {
            return m_tasks.Count;
        }

        public bool HasNext()
        {
            int index = m_index + 1;
            return IsValidIndex(index);
        }

        public int CurrentIndex()
        {
            return m_index;
        }


        public bool MoveNext()
        {
            m_index++;

            
            if (IsValidIndex(m_index))
            {
                TnAbstractTask task = CurrentQuick();
                task.Init();

                return true;
            }
            return false;
        }

        public TnAbstractTask Current()
        {
            if (!IsValidIndex(m_index))
            {
                return null;
            }


            return m_tasks[m_index];
        }

        protected TnAbstractTask CurrentQuick()
        {
            return m_tasks[m_index];
        }

        protected bool IsValidIndex(int index)
        {
            if(index < 0 || index >= m_tasks.Count)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Steps at most one child per call. With two children that each finish in one step: call 1
        /// runs child 0 and inits child 1, call 2 runs child 1 and moves the index to 2, and call 3
        /// finds no current task and finishes the job.
        /// </summary>
        protected override void DoProcess()
        {
            // 获取当前步骤
            TnAbstractTask task = Current();
            if(null == task)
            {
                SetFinished();
                return;
            }

            task.Process();
            if (task.IsFinished())
            {
                MoveNext();
            }
        }
    }

}
