/*
 * Relays task lifecycle moments to listeners through three static events shared by all tasks.
 */
namespace Ixverix.Engine
{
    public static class TnTaskNotifier
    {
        public static event System.Action<TnAbstractTask> onTaskBegin;
        public static event System.Action<TnAbstractTask> onTaskProcess;
        public static event System.Action<TnAbstractTask> onTaskFinish;

        /// <summary>
        /// Each raise checks for null because an event with no subscribers has no delegate to
        /// invoke.
        /// </summary>
        public static void NotifyTaskBegin(TnAbstractTask task)
        {
            if (onTaskBegin != null)
            {
                onTaskBegin(task);
            }
        }

        public static void NotifyTaskProcess(TnAbstractTask task)
        {
            if (onTaskProcess != null)
            {
                onTaskProcess(task);
            }
        }

        public static void NotifyTaskFinish(TnAbstractTask task)
        {
            if (onTaskFinish != null)
            {
                onTaskFinish(task);
            }
        }
    }
}
