internal sealed class SocialEventDispatcher
{
	private SocialGUIView _socialView;

	internal void SetView(SocialGUIView socialView)
	{
		_socialView = socialView;
	}

	public void Dispatch(object message)
	{
		if (_socialView != null)
		{
			_socialView.DeepBroadcast(message);
		}
	}
}
