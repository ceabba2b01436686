using Svelto.Command;

internal sealed class PlayAudioCommand : ICommand, IInjectableCommand<string>
{
	private string _audioEvent;

	public ICommand Inject(string audioEvent)
	{
		_audioEvent = audioEvent;
		return this;
	}

	public void Execute()
	{
		Fabric.EventManager.Instance.PostEvent(_audioEvent, Fabric.EventAction.PlaySound);
	}
}
