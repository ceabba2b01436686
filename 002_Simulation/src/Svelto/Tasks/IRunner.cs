namespace Svelto.Tasks
{
	public interface IRunner
	{
		bool paused { get; set; }

		bool stopped { get; }

		int numberOfRunningTasks { get; }

		void StopAllCoroutines();

		void StartCoroutineThreadSafe(PausableTask task);

		void StartCoroutine(PausableTask task);
	}
}
