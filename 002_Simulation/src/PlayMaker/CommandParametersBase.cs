namespace PlayMaker
{
	public interface CommandParametersBase : PlayMakerCommandContext
	{
	}
}
