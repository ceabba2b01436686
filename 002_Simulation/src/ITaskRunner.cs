/*
 * Exposes an ITaskRoutine and accepts PausableTask instances to add.
 */
using Svelto.Tasks;

internal interface ITaskRunner
{
    ITaskRoutine GetTaskRoutine();
    void AddTask(PausableTask task);
}
