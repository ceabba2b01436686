public interface PlayMakerCommandContext
{
	T GetInputParameters<T>();
}
